/*
 * Groups the inspector-assigned UI references that show an attack value and a hit-point value as
 * text or as icons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 血量显示类型
/// </summary>
[System.Serializable]
public class AiAtkHPInfo
{
    [Header("攻击力")]
    public Text atkText;

    [Header("血量")]
    public Text hpText;

    [Header("显示血量的类型，大于3个，显示个数，小于等于3个，用图片")]
    public List<GameObject> showHpType;

    [Header("三个血量icon")]
    public List<GameObject> hpIconList;
}
