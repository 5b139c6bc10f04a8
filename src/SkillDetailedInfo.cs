using System;
using System.Collections.Generic;

/// <summary>
/// A skill's grades: percentList weighs each grade, skillList holds each grade's value.
/// </summary>
[Serializable]
public class SkillDetailedInfo
{
    public int id;
    public List<int> percentList;
    public List<float> skillList;
}
