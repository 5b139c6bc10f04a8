/*
 * UpInfo is a Serializable group of inspector fields for attack, health and offline-reward
 * upgrades: texts, prices, levels, button lists and an upgrade animation. UpLvDlg switches on the
 * reward player preview for the current player when it opens, then calls its Init. It also holds
 * level, price and tween fields for the upgrade display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[Serializable]
public class UpInfo
{
    [Header("当前攻击力")]
    public Text nowAtk;
    [Header("增加的攻击力")]
    public Text addAtk;
    [Header("升级攻击力所需要的金钱文本")]
    public Text upAtkMoneyText;
    [Header("升级攻击力所需要的金钱")]
    public int upAtkMoney;
    [Header("攻击力升级按钮")]
    public List<GameObject> upAtkBtnList;
    [Header("攻击力当前等级")]
    public int _atkLv;

    [Space(30)]
    [Header("当前生命值")]
    public Text nowHp;
    [Header("增加的生命值")]
    public Text addHp;
    [Header("升级血量所需要的金钱文本")]
    public Text upHpMoneyText;
    [Header("升级血量所需要的金钱")]
    public int upHpMoney;
    [Header("血量升级按钮")]
    public List<GameObject> upHpBtnList;
    [Header("血量当前等级")]
    public int _hpLv;

    [Space(30)]
    [Header("当前的离线奖励")]
    public Text nowOffLine;
    [Header("离线奖励升级按钮")]
    public List<GameObject> upOffLineBtnList;
    [Header("离线奖励升级金钱文本")]
    public Text upOffLineMoneyText;
    [Header("离线奖励升级金钱")]
    public int upOffLineMoney;
    [Header("离线奖励等级")]
    public int _offLineLv;

    [Header("升级动画")]
    public Animation upAnim;
}
public class UpLvDlg : BaseDlg
{
    AppData _thisAppData;
    /// <summary>
    /// Caches AppData.instance on first read. If that is null at the time, the next read looks it
    /// up again.
    /// </summary>
    AppData thisAppData { get { if (_thisAppData == null) _thisAppData = AppData.instance; return _thisAppData; } }

    [Header("当前等级")]
    public Text nowLv;
    [Header("增加的等级")]
    public Text addLv;
    [Header("当前攻击力")]
    public Text nowAtk;
    [Header("增加的攻击力")]
    public Text addAtk;
    [Header("当前生命值")]
    public Text nowHp;
    [Header("增加的生命值")]
    public Text addHp;
    [Header("购买价格")]
    public Text num;
    [Header("购买价格1")]
    public Text num1;
    [Header("可以购买按钮")]
    public GameObject upBtn;
    [Header("不可以购买按钮")]
    public GameObject upBtn_No;
    [Header("最大")]
    public GameObject max;

    /// <summary>
    /// Inspector defaults; values saved on the component override them.
    /// </summary>
    [Header("初始化血量")]
    public int startHp = 300;
    [Header("价格")]
    public int pricet;
    [Header("初始化血量1")]
    public int startId = 10;
    [Header("初始化血量2")]
    public int startId2 = 1;
    int addLvNum = 1;
    Sequence mLvSequence, mAtkSequence, mHpSequence;
    int nowLvNum;
    int nowAtkNum, addAtkNum;
    int nowHpNum, addHpNum;
    [Header("图标")]
    public List<GameObject> iconList;
    [Header("适配")]
    public Transform top;
    public override void OnShow(object obj)
    {
        // The preview is switched on and set to the current player before Init and base.OnShow
        // run.
        UIManager.instance.ShowRewardPlayer(true);
        RewardPlayer.instance.Init(AppData.instance.nowPlayerId, true);
        Init();
        base.OnShow(obj);
    }
    private void Start()
    {
    }

    public void Init()
    {
    }

    public void BtnClickList(Button btn)
    {
    }
    private void Update()
    {
    }
}
