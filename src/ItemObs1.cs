using System;
using UnityEngine;

/// <summary>
/// 地刺的信息
/// </summary>
[System.Serializable]
public class ItemObs1
{
    /// <summary>
    /// 是否可以上升下降
    /// </summary>
    [Header("是否可以上升下降")]
    public bool upDownBool = false;
    /// <summary>
    /// 上升之后停留在上面的时间
    /// </summary>
    [Header("上升之后停留的时间,秒")]
    public float topStopTime;
    /// <summary>
    /// 下降之后停留在地面之下的时间
    /// </summary>
    [Header("下降之后停留的时间,秒")]
    public float downStopTime;

    /// <summary>
    /// 速度
    /// </summary>
    [Header("上升下降速度")]
    public float speed = 1;

}
