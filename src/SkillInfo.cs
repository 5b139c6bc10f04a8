using System;

/// <summary>
/// One skill card: its names and its weight among the cards offered.
/// </summary>
[Serializable]
public class SkillInfo
{
    public int id;
    public string chineseName;
    public string englishName;
    public int percent;
    public string des;
}
