/*
 * A Serializable holder, filled in the Unity inspector, for the hero, trail and weapon item lists,
 * their button images and two lists of button sprites. It holds references only and has no logic
 * of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class HeroEffectInfo
{
    [Header("角色")]
    public List<HeroItem> heroItemList;
    [Header("角色拖尾节点")]
    public List<GameObject> heroEffectList;
    [Header("拖尾的节点")]
    public List<EffectItem> effectItemList;
    [Header("角色按钮")]
    public Image heroBtn;
    [Header("拖尾按钮")]
    public Image tailBtn;
    [Header("按钮图标1")]
    public List<Sprite> btnBg1;
    [Header("按钮图标2")]
    public List<Sprite> btnBg2;
    [Header("武器按钮")]
    public Image weaponBtn;
    [Header("武器的节点")]
    public List<WeaponItem> weaponItemList;
}
