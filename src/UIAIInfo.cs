using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so it can be set up in the Inspector as a field of another component.
/// </summary>
[System.Serializable]
/// <summary>
/// UI上AI的血量
/// </summary>
public class UIAIInfo
{
    /// <summary>
    /// 血条
    /// </summary>
    [Header("AI血条")]
    public GameObject aiTopHp;

    /// <summary>
    /// 血条进度条
    /// </summary>
    [Header("AI血条进度条")]
    public Image aiHPImg;
    /// <summary>
    /// 血量
    /// </summary>
    [Header("AI血量")]
    public Text aiHPText;
}
