using System;
using UnityEngine;

/// <summary>
/// ItemObsInfo carries only the item type. ItemObs0 below is copied into ItemData.ItemObs0Data when
/// a level becomes data.
/// </summary>
[System.Serializable]
public class ItemObsInfo
{
    [EnumLabel("道具的ID")]
    public Enums.ItemObsType itemObsType;
}
/// <summary>
/// 道具0 的相关内容
/// </summary>
[System.Serializable]
public class ItemObs0
{ 

    /// <summary>
    /// 齿轮按照直线方向移动，下面几组数据是修改的
    /// </summary>
    [Header("终点，直走直线")]
    public Transform endObj;

    /// <summary>
    /// 是否移动
    /// </summary>
    [Header("是否移动")]
    public bool moveBool = true;
    /// <summary>
    /// 移动速度
    /// </summary>
    [Header("移动速度")]
    public float moveSpeed = 5;

    /// <summary>
    /// 齿轮旋转的速度
    /// </summary>
    [Header("齿轮旋转速度")]
    public float rotateSpeed = 10;
    /// <summary>
    /// 旋转的方向
    /// </summary>
    [Header("齿轮旋转的方向，顺时针true,逆时针false")]
    public bool direction = true;
}
