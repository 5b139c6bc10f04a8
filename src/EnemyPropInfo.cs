using System;
using System.Collections.Generic;

/// <summary>
/// A level's enemies (one item each) and its ground.
/// </summary>
[Serializable]
public class EnemyPropInfo
{
    public string lv;
    public List<EnemyPropItem> nemyPropItemList;
    public int groundTpye;
    public int groundColor;
    public int allTime;
}

/// <summary>
/// One enemy's stats. Times are in seconds.
/// </summary>
[Serializable]
public class EnemyPropItem
{
    public int enemyID;
    public int enemyType;
    public int atk;
    public float hp;
    public int region;
    public int reward;
    public float vision_angle;
    public float vision_range;
    public float longRangeAttTime;
    public float throwTime;
    public float explodeTime;
    public int attackSpeed;
    public float moveSpeed;
    public float ai17AtkTime1;
    public float ai17AtkTime2;
    public float ai17AtkTime3;
    public int moveNumAll;
    public int ai17BombNum;
    public int ai17AtkTime3Num;
}
