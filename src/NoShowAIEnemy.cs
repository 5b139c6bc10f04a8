using System;
using UnityEngine;


/// <summary>
/// LevelData copies aiEnemyId and moveBool from NoShowAIEnemy into EnemyData.
/// </summary>
[System.Serializable]
public class AiEnemyItemInfo
{
    [Header("敌人的ID")]
    public Enums.AiEnemyId aiEnemyId;
}
/// <summary>
/// 这个脚本上面，可以修改一些内容
/// </summary>
public class NoShowAIEnemy : MonoBehaviour
{
    /// <summary>
    /// 类型包括，移动周转速度，移动范围等
    /// </summary>
    [Header("敌人信息")]
    public AiEnemyItemInfo aiEnemyItemInfo;
    /// <summary>
    /// 是否移动
    /// </summary>
    [Header("移动的反角")]
    public bool moveBool = true;

}
