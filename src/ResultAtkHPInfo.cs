/*
 * Serializable bundle of result-screen attack and HP UI references, assigned in the inspector; it
 * holds no logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ResultAtkHPInfo
{
    [Header("少于4个或者多于4个的节点")]
    public List<GameObject> atkHpobjList;

    [Header("少于等于4个的图标")]
    public List<GameObject> atkHpFourList;

    [Header("多于四个的时候")]
    public Text atkHpMoreText;

    [Header("压暗")]
    public GameObject atkHpLock;

    [Header("提示")]
    public GameObject atkHpTip;
}
