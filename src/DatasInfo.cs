using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tuning values of the game, the state of the current match, the daily sign-in roll-over, and
/// the avatars and names of the opponents. Lives on a scene object; the static instance is the
/// last one that ran Awake.
/// </summary>
public class DatasInfo : MonoBehaviour
{
    public static DatasInfo instance;

    #region 升级
    [Header("升级价格每级增加的比例")]
    public float basicUp = 0.5f;
    [Header("基础攻击力，每级增加的比例")]
    public int basicAtk = 10;
    public float addAtkNum = 0.1f;
    [Header("基础血量，每级增加的比例")]
    public int basicHp = 100;
    public float addHpNum = 0.1f;
    [Header("基础离线金币，每级增加的比例")]
    public int basicOffLine = 100;
    public float addOffLineNum = 0.1f;
    [Header("离开多少秒后给离线奖励")]
    public ulong offLineTimeReward = 60;
    #endregion

    #region 关卡
    [Header("复活增加的秒数和步数")]
    public int reviveTimes = 10;
    public int reviveSteps = 5;
    [Header("每赢一关红包进度增加的百分比")]
    public int rewardNum = 20;
    [Header("敌人被击飞的速度，落地的时间和重力")]
    public float hitAndFlySpeed = 30f;
    public float time = 0.7f;
    public float g = -30f;
    [Header("滑动和敌人寻路的射线只打这些层（第8层：障碍物与边界）")]
    public LayerMask layerMask = 1 << 8;
    [Header("本关是否已经选过技能")]
    public bool skillChoose;
    #endregion

    #region 比赛
    [Header("是否在比赛中，比赛输赢")]
    public bool matchBool;
    public bool winOrLoseBool;
    [Header("比赛的关卡数，比赛的关卡")]
    public int matchLevelCount;
    public List<int> mtachNun = new List<int>();
    [Header("对手的头像和名字")]
    public int otherHead;
    public string nickName = "";
    [Header("头像")]
    public List<Sprite> headList;
    #endregion

    private static readonly string[] surnames = { "王", "李", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴", "徐", "孙" };
    private static readonly string[] givenNames = { "伟", "芳", "娜", "敏", "静", "磊", "洋", "勇", "艳", "杰", "涛", "明", "超", "霞", "平", "刚" };

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Daily roll-over of the sign-in week, once a day (or at once when _nextDay is true). The day
    /// moves on only when the current one was claimed: yesDay goes up to 6; after the seventh day
    /// maxBool is set, yesDay stays on 6 and yesDayAll counts the days beyond the week.
    /// </summary>
    public void TimeInfo(bool _nextDay)
    {
        AppData data = AppData.instance;
        string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        if (data.signInDate == today && !_nextDay)
        {
            return;
        }
        bool firstDay = data.signInDate == "";
        data.signInDate = today;
        if (firstDay || !data.dayHaveOk[data.yesDay])
        {
            return;
        }
        if (data.yesDay < data.dayHaveOk.Count - 1)
        {
            data.yesDay++;
        }
        else
        {
            data.maxBool = true;
            data.yesDayAll++;
        }
        data.dayHaveOk[data.yesDay] = false;
    }

    /// <summary>
    /// Shows the avatar sprite at that index.
    /// </summary>
    public void ChangeHeadImg(Image img, int index)
    {
        img.sprite = headList[index];
    }

    /// <summary>
    /// Shows an avatar by name (one of the avatars in Resources) or by URL, once ResourceManager
    /// has it.
    /// </summary>
    public void ChangeHeadImg(Image img, string head)
    {
        MonoSingleton<ResourceManager>.instance.LoadSprite(head, (sp) =>
        {
            if (sp != null)
            {
                img.sprite = sp;
            }
        });
    }

    public void ChangeName(Text text)
    {
        text.text = GetChinessName();
    }

    /// <summary>
    /// A random Chinese name: a surname and one or two given characters.
    /// </summary>
    public string GetChinessName()
    {
        string name = surnames[UnityEngine.Random.Range(0, surnames.Length)] + givenNames[UnityEngine.Random.Range(0, givenNames.Length)];
        if (UnityEngine.Random.Range(0, 2) == 1)
        {
            name += givenNames[UnityEngine.Random.Range(0, givenNames.Length)];
        }
        return name;
    }
}
