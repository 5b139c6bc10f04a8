/*
 * Holds inspector settings for one obstacle, its ID and a distance, which LevelData copies into
 * ObstacleData.
 */
using System;
using UnityEngine;
[System.Serializable]
public class ObstaclesInfo
{
    [EnumLabel("障碍物的ID")]
    public Enums.ObstaclesId obstaclesId;
    /// <summary>
    /// 距离移动的物体的距离
    /// </summary>
    [Header("距离自身多远")]
    public float des = 1f;
}
/// <summary>
/// 障碍物的脚本
/// </summary>
public class NoShowObstacles : MonoBehaviour
{
    [Header("障碍物信息")]
    public ObstaclesInfo obstaclesInfo;
}
