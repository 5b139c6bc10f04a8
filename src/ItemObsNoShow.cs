using UnityEngine;
/// <summary>
/// 道具的相关数据
/// </summary>
public class ItemObsNoShow : MonoBehaviour
{
    /// <summary>
    /// LevelData copies both itemObs0 and itemObs1 whatever this type is.
    /// </summary>
    [Header("道具的ID")]
    public Enums.ItemObsType itemObsType;

    /// <summary>
    /// 齿轮信息
    /// </summary>
    [Header("齿轮信息")]
    public ItemObs0 itemObs0;
    /// <summary>
    /// 地刺信息
    /// </summary>
    [Header("地刺信息")]
    public ItemObs1 itemObs1;
}
