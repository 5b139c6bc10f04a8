using System;

/// <summary>
/// A level's time limit and step limit.
/// </summary>
[Serializable]
public class LevelInfo
{
    public string id;
    public int allTime;
    public int steps;
}
