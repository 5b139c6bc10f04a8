/*
 * Runs the in-run HUD of a Unity scene. It hides and shows panels when the dialog opens, offers
 * three weighted random items, counts frames for money popups, combos and item-card idle
 * animations, and tweens a boss health bar with DOTween. Update calls per-frame tick methods that
 * read fields set by event methods such as AddTopMoneyNum and StartCombo, so every timer here is a
 * frame count. Init resets run state, opens the item choice when skill choice is on and, in match
 * mode, also starts the game at once. StartGame moves the camera, then a coroutine waits for scene
 * data to reset before turning on the player, the AI, the countdown or the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Enums;
using SheetConfig;
using SDKs;
using LitJson;

/// <summary>
/// Derives from BaseDlg and overrides its OnShow and OnHide, and reads and writes the
/// PlayerControl, AppData, DatasInfo, ScenesInfo and EnemyPool singletons directly.
/// </summary>
public class RunDlg : BaseDlg
{
    /// <summary>
    /// 是否是第一次进来
    /// </summary>
    [Header("是否是第一次进来")]
    public bool firstBool = true;
    /// <summary>
    /// 第一次免费领取
    /// </summary>
    [Header("第一次免费领取")]
    public bool freeBool = true;
    /// <summary>
    /// 第一次免费领取
    /// </summary>
    [Header("第一次免费领取")]
    public bool freeBool2 = true;

    /// <summary>
    /// 购买的类型
    /// </summary>
    [Header("购买的类型")]
    public Enums.BuyITemType buyITemType;

    /// <summary>
    /// Holds up to three distinct item indices from RandomItem; it is rebuilt on every roll and
    /// feeds chooseItemList in order.
    /// </summary>
    List<int> randomItemList = new List<int>();//随机出来的数字

    /// <summary>
    /// Assigned in Awake, so the most recently awoken RunDlg is the one other code reaches.
    /// </summary>
    public static RunDlg instance;
    AppData _thisAppData;
    /// <summary>
    /// Caches AppData.instance on first read; while that is still null the getter tries again on
    /// the next access.
    /// </summary>
    AppData thisAppData
    {
        get
        {
            if (_thisAppData == null)
            {
                _thisAppData = AppData.instance;
            }
            return _thisAppData;
        }
    }
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Clears the item-card timer and hides the boss bar, item panel and level label, so a fresh
    /// show starts clean. It also sets firstBool back to true, which makes the next RandomItem use
    /// the first-roll rules.
    /// </summary>
    public override void OnShow(object obj)
    {
        AppData.instance.useTryBool = true;
        chooseItemAnimTime = 0;
        bossBlood.SetActive(false);
        preventBtnBool = false;
        chooseItem.gameObject.SetActive(false);
        nowLv.gameObject.SetActive(false);
        firstBool = true;
        base.OnShow(obj);
        // Outside match mode only the race panel is hidden; in match mode the countdowns and the
        // start button give way to the race panel.
        if (!DatasInfo.instance.matchBool)
        {
            runMatch.gameObject.SetActive(false);
        }
        else
        {
            stepsCountDown.gameObject.SetActive(false);
            runCountDown.gameObject.SetActive(false);
            btnStartObj.SetActive(false);
            runMatch.gameObject.SetActive(true);
        }
        DynamicData.Instance.inGame = true;
        (transform.Find("Top") as RectTransform).offsetMax = new Vector2(0f, -(Screen.height - Screen.safeArea.yMax));
    }

    public override void OnHide()
    {
        base.OnHide();
        DynamicData.Instance.inGame = false;
    }

    //初始化
    public void Init()
    {
        // Resets the run HUD: warning, tutorial, countdown, start button and background are
        // hidden, and both first-free flags go back to true.
        ShowRedWarning(false);
        ShowTeach(false);
        ShowRunCountDown(false);
        btnStartObj.SetActive(false);
        bg.SetActive(false);
        PlayerControl.instance.uiPlayerCamera.SetActive(false);
        freeBool = true;
        freeBool2 = true;
        if (DatasInfo.instance.skillChoose)
        {
            // RandomItem opens the item-choice panel; whether its first-roll rules apply depends
            // on firstBool.
            RandomItem();
        }

        // Resets the money popup timer and amount so the last run's total is not carried over.
        _topMoneyShowTime = 0;
        topMoneyNum = 0;
        tophpShowBool = false;
        for (int i = 0; i < uiAIInfoList.Count; i++)
        {
            uiAIInfoList[i].aiTopHp.SetActive(false);
        }

        // Clears the combo state, so the first combo of the new run counts from 1 and plays the
        // combo1 sound.
        comboBool = false;
        comboTime = 0;
        comboNum = 0;
        comboText.text = comboNum.ToString();
        comboObj.SetActive(false);
        killAnim.gameObject.SetActive(false);
        bossTipAnim.gameObject.SetActive(false);

        // The stop button stays hidden while teaching is 3 or less, the same range RefreshNowLv
        // labels as tutorial levels.
        if(thisAppData.teaching<=3)
        {
            stopBtn.SetActive(false);
        }
        else
        {
            stopBtn.SetActive(true);
        }

        // In match mode there is no start button press: the choice overlay is closed and StartGame
        // runs straight away.
        if(!DatasInfo.instance.matchBool)
        {
            runMatch.gameObject.SetActive(false);
        }
        else
        {
            runCountDown.gameObject.SetActive(false);
            runCountDown.gameObject.SetActive(false);
            runMatch.gameObject.SetActive(true);
            
            bg.SetActive(false);
            chooseItem.gameObject.SetActive(false);
            PlayerControl.instance.uiPlayerCamera.SetActive(false);
            preventBtnBool = false;
            btnStartObj.SetActive(false);
            StartGame();
        }
    }

    /// <summary>
    /// Runs once per frame, so counts such as the 60-frame money popup last one second only at 60
    /// fps.
    /// </summary>
    private void Update()
    {
        ShowTopMoney();

        ShowPlayerHp();

        AIHPInfo();

        ComboTime();

        ChooseItemAnim();
    }

    /// <summary>
    /// 禁止点击道具
    /// </summary>
    [Header("禁止点击道具")]
    public bool preventBtnBool = false;

    /// <summary>
    /// Scales screen pixels to a 1280×720 reference; on a 1920×1080 screen, (960, 540) maps to
    /// (640, 360).
    /// </summary>
    public Vector2 GetUIPosByScreen(Vector2 screenPos)
    {
        Vector2 uiPos = Vector2.zero;
        uiPos.x = screenPos.x * 1280 / Screen.width;
        uiPos.y = screenPos.y * 720 / Screen.height;
        return uiPos;
    }

    /// <summary>
    /// Routes by the clicked button's GameObject name, so a renamed button falls to default, which
    /// only hides move tips and plays the click sound.
    /// </summary>
    public void BtnClick(Button btn)
    {
        MonoSingleton<UIManager>.instance.HideMoveTips();
        MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.UIBtn);
        switch (btn.name)
        {
            // Ignored once the game is over; otherwise pauses the player through stopBool and
            // opens StopDlg.
            case "StopBtn":
                if (PlayerControl.instance.gameOver)
                {
                    return;
                }
                PlayerControl.instance.stopBool = true;
                MonoSingleton<UIManager>.instance.ShowDlg<StopDlg>();
                break;
            // Closes the item-choice overlay and sets gameStart; the level label is shown only
            // outside match mode.
            case "BtnStart":

                bg.SetActive(false);
                chooseItem.gameObject.SetActive(false);
                PlayerControl.instance.uiPlayerCamera.SetActive(false);
                preventBtnBool = false;
                btnStartObj.SetActive(false);
                nowLv.gameObject.SetActive(!DatasInfo.instance.matchBool);
                PlayerControl.instance.gameStart = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 六种不同的属性
    /// </summary>
    [Header("六种不同的属性")]
    public List<Sprite> spriteList;
    /// <summary>
    /// 四种不同图片的背景
    /// </summary>
    [Header("四种不同图片的背景")]
    public List<Sprite> bgSpriteList;
    /// <summary>
    /// 四种不同小图标
    /// </summary>
    [Header("四种不同小图标")]
    public List<Sprite> icon2SpriteList;
    /// <summary>
    /// 背景图
    /// </summary>
    [Header("背景图")]
    public GameObject bg;
    /// <summary>
    /// 开始按钮
    /// </summary>
    [Header("开始按钮")]
    public GameObject btnStartObj;
    /// <summary>
    /// 暂停按钮
    /// </summary>
    [Header("暂停按钮")]
    public GameObject stopBtn;
    //随机道具
    public void RandomItem()
    {
        // Copies the weights of config entries 0–7 into skill0–skill7, but allNum sums every
        // config entry. Any weight beyond the first seven ranges therefore lands on index 7. The
        // roll repeats until three distinct indices are collected.
        allNum = 0;
        randomItemList = new List<int>();
        var skillConfig = MonoSingleton<ConfigManager>.instance.skillConfig;
        skill0 = skillConfig.GetInfo(0).percent;
        skill1 = skillConfig.GetInfo(1).percent;
        skill2 = skillConfig.GetInfo(2).percent;
        skill3 = skillConfig.GetInfo(3).percent;
        skill4 = skillConfig.GetInfo(4).percent;
        skill5 = skillConfig.GetInfo(5).percent;
        skill6 = skillConfig.GetInfo(6).percent;
        skill7 = skillConfig.GetInfo(7).percent;
        for (int i = 0; i < skillConfig.infos.Count; i++)
        {
            allNum += skillConfig.GetInfo(i).percent;
        }

        // On the first roll, indices 3 and 4 are never kept: each is swapped, 50/50, for a uniform
        // pick from 0–2 or from 5–7. Random.Range's integer upper bound is exclusive, so (5, 8)
        // yields 5, 6 or 7.
        if (firstBool)
        {
            while (randomItemList.Count < 3)
            {
                randomNum = Random.Range(0, allNum);
                // The weights act as cumulative ranges. With weights 10, 20, 30 and so on, a roll
                // of 0 to 9 gives index 0 and 10 to 29 gives index 1. Anything from the seventh
                // cumulative bound on becomes index 7.
                if (randomNum < skill0)
                {
                    index = 0;
                }
                else if (randomNum >= skill0 && randomNum < skill0 + skill1)
                {
                    index = 1;
                }
                else if (randomNum >= skill0 + skill1 && randomNum < skill0 + skill1 + skill2)
                {
                    index = 2;
                }
                else if (randomNum >= skill0 + skill1 + skill2 && randomNum < skill0 + skill1 + skill2 + skill3)
                {
                    index = 3;
                }
                else if (randomNum >= skill0 + skill1 + skill2 + skill3 && randomNum < skill0 + skill1 + skill2 + skill3 + skill4)
                {
                    index = 4;
                }
                else if (randomNum >= skill0 + skill1 + skill2 + skill3 + skill4 && randomNum < skill0 + skill1 + skill2 + skill3 + skill4 + skill5)
                {
                    index = 5;
                }
                else if (randomNum >= skill0 + skill1 + skill2 + skill3 + skill4 + skill5 && randomNum < skill0 + skill1 + skill2 + skill3 + skill4 + skill5 + skill6)
                {
                    index = 6;
                }
                else
                {
                    index = 7;
                }

                if (index == 3)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        index = Random.Range(0, 3);
                    }
                    else
                    {
                        index = Random.Range(5, 8);
                    }
                }

                if (index == 4)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        index = Random.Range(0, 3);
                    }
                    else
                    {
                        index = Random.Range(5, 8);
                    }
                }

                // A repeated index is dropped and another roll is made, so the three offers are
                // always distinct.
                if (!randomItemList.Contains(index))
                {
                    randomItemList.Add(index);
                }
            }
        }
        else
        {
            // Later rolls keep indices 3 and 4 as rolled, then send statistics event "6" with the
            // JSON payload {"event_2":"1"}.
            while (randomItemList.Count < 3)
            {
                randomNum = Random.Range(0, allNum);
                if (randomNum < skill0)
                {
                    index = 0;
                }
                else if (randomNum >= skill0 && randomNum < skill0 + skill1)
                {
                    index = 1;
                }
                else if (randomNum >= skill0 + skill1 && randomNum < skill0 + skill1 + skill2)
                {
                    index = 2;
                }
                else if (randomNum >= skill0 + skill1 + skill2 && randomNum < skill0 + skill1 + skill2 + skill3)
                {
                    index = 3;
                }
                else if (randomNum >= skill0 + skill1 + skill2 + skill3 && randomNum < skill0 + skill1 + skill2 + skill3 + skill4)
                {
                    index = 4;
                }
                else if (randomNum >= skill0 + skill1 + skill2 + skill3 + skill4 && randomNum < skill0 + skill1 + skill2 + skill3 + skill4 + skill5)
                {
                    index = 5;
                }
                else if (randomNum >= skill0 + skill1 + skill2 + skill3 + skill4 + skill5 && randomNum < skill0 + skill1 + skill2 + skill3 + skill4 + skill5 + skill6)
                {
                    index = 6;
                }
                else
                {
                    index = 7;
                }

                if (!randomItemList.Contains(index))
                {
                    randomItemList.Add(index);
                }
            }
            Dictionary<string, string> extendedEvent = new Dictionary<string, string>();
            extendedEvent.Add("event_2", "1");
            SDKControl.Instance.DoStatisticsEvent("6", "event_2", JsonMapper.ToJson(extendedEvent));
            
        }

        // Below half health, for example 4.9 of 10, the offer must include index 1 or 3. If
        // neither came up, a random slot is overwritten with one of them, picked 50/50. No
        // duplicate can arise because neither was in the list.
        if (PlayerControl.instance.bloodVolume < PlayerControl.instance.maxbloodVolume * 0.5f)
        {
            bool appearBool = false;
            for (int i = 0; i < randomItemList.Count; i++)
            {
                if(randomItemList[i]==1|| randomItemList[i] == 3)
                {
                    appearBool = true;
                    break;
                }
            }
            if(!appearBool)
            {
                int hpItem = 1;
                if (Random.Range(0, 2) == 0)
                {
                    hpItem = 1;
                }
                else
                {
                    hpItem = 3;
                }
                randomItemList[Random.Range(0, randomItemList.Count)] = hpItem;
            }
        }
        
        // Each index is cast to BuyITemType and given to the card at the same position, so
        // chooseItemList needs at least three cards.
        for (int i = 0; i < randomItemList.Count; i++)
        {
            chooseItemList[i].Init((Enums.BuyITemType)randomItemList[i]);
        }
        bg.SetActive(true);

        // Shows an interstitial ad before the panel opens, with the placement chosen by match or
        // breakthrough mode.
        if(DatasInfo.instance.matchBool)
        {
            MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.INTERSTITIAL, ZenroTroSDK.AdPlace.Racing);
        }
        else
        {
            MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.INTERSTITIAL, ZenroTroSDK.AdPlace.BreakThrough);
        }
        
        chooseItem.gameObject.SetActive(true);
        nowLv.gameObject.SetActive(false);
        MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.choose_pop_appear);
        // Sets the UI player camera's depth to 7 before turning it on, so it draws after any
        // camera of lower depth.
        PlayerControl.instance.uiPlayerCamera.GetComponent<Camera>().depth = 7;
        PlayerControl.instance.uiPlayerCamera.SetActive(true);
    }

    /// <summary>
    /// 第一次上去随机出来的数字
    /// </summary>
    int randomNum;
    /// <summary>
    /// 生成的随机索引
    /// </summary>
    int index;


    /// <summary>
    /// Shows getBtn2 on each card not yet clicked and hides it on cards already clicked.
    /// </summary>
    public void ShowAbBtn()
    {
        for (int i = 0; i < chooseItemList.Count; i++)
        {
            if (!chooseItemList[i].clickBool)
            {
                chooseItemList[i].getBtn2.SetActive(true);
            }
            else
            {
                chooseItemList[i].getBtn2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获得的钱
    /// </summary>
    [Header("获得的钱")]
    public GameObject topMoney;
    /// <summary>
    /// 获得的钱
    /// </summary>
    [Header("获得的钱")]
    public Text topMoneyText;
    /// <summary>
    /// 本大关获得钱
    /// </summary>
    [Space(20)]
    [Space(10)]
    [Header("本大关获得钱")]
    public int lvMoneyNum;
    /// <summary>
    /// 显示获得的钱
    /// </summary>
    [Header("显示获得的钱")]
    public bool topMoneyShowBool;
    /// <summary>
    /// 显示获得的钱
    /// </summary>
    [Space(10)]
    [Header("显示获得的钱")]
    public bool tophpShowBool;
    /// <summary>
    /// 显示获得的钱数值
    /// </summary>
    public double topMoneyNum;
    /// <summary>
    /// 显示获得的钱最大计时
    /// </summary>
    int topMoneyShowTime = 60;
    /// <summary>
    /// 显示获得的钱计时
    /// </summary>
    int _topMoneyShowTime = 0;

    /// <summary>
    /// 显示金钱动画
    /// </summary>
    public void ShowTopMoney()
    {
        // Popup visibility follows topMoneyShowBool every frame. The flag is cleared and the
        // amount zeroed 60 frames after the last AddTopMoneyNum, and the panel hides on the next
        // frame. The text rounds up, so 12.3 shows "+13".
        topMoney.SetActive(topMoneyShowBool);
        if (topMoneyShowBool)
        {
            _topMoneyShowTime++;
            if (_topMoneyShowTime >= topMoneyShowTime)
            {
                _topMoneyShowTime = 0;
                topMoneyShowBool = false;
                topMoneyNum = 0;
            }

            if (topMoneyNum > 0)
            {
                topMoneyText.text = "+" + Mathf.Ceil((float)topMoneyNum).ToString();
            }
        }
    }

    /// <summary>
    /// 添加关卡金钱
    /// </summary>
    /// <param name="_num"></param>
    public void AddTopMoneyNum(double _num)
    {
        // With REWARD_UP the amount is doubled before use (5 becomes 10), and the doubled value
        // goes to both the popup and AppData.moneyNum. Calls within the 60-frame window add
        // together and restart the window.
        if (PlayerControl.instance.REWARD_UP)
        {
            _num += _num;
        }
        topMoneyShowBool = true;
        _topMoneyShowTime = 0;
        topMoneyNum += _num;
        AppData.instance.moneyNum += _num;
    }

    /// <summary>
    /// 本大关获得钱
    /// </summary>
    public void LvAddMoneyNum(int _num)
    {
        // Keeps a separate integer total for the stage, which is neither displayed nor added to
        // AppData here.
        lvMoneyNum += _num;
    }

    public void ShowPlayerHp()
    {


    }

    Vector3 topAiInfoV3 = Vector3.zero;

    /// <summary>
    /// 显示怪物血量
    /// </summary>
    [Space(20)]
    public List<UIAIInfo> uiAIInfoList;
    public void AIHPInfo()
    {

    }

    /// <summary>
    /// 击杀振动动画
    /// </summary>
    [Header("击杀振动动画")]
    public Animator vibrationAnim;

    /// <summary>
    /// combo节点
    /// </summary>
    [Space(20)]
    [Header("combo节点")]
    public GameObject comboObj;
    /// <summary>
    /// combo次数
    /// </summary>
    [Header("combo次数")]
    public int comboNum;
    /// <summary>
    /// combo次数
    /// </summary>
    public Text comboText;
    /// <summary>
    /// combo
    /// </summary>
    public bool comboBool;
    /// <summary>
    /// combo计时
    /// </summary>
    public int comboTime;
    /// <summary>
    /// combo所用的时间
    /// </summary>
    int comboTimeAll = 180;
    /// <summary>
    /// combo动画
    /// </summary>
    [Header("combo动画")]
    public Animator comboAnim;

    /// <summary>
    /// 多少杀提示
    /// </summary>
    [Header("多少杀提示")]
    public Animator killAnim;

    /// <summary>
    /// 多少击杀图片
    /// </summary>
    [Header("多少击杀图片")]
    public Image killNum;

    /// <summary>
    /// 多少击杀图片
    /// </summary>
    [Header("多少击杀图片")]
    public List<Sprite> killSpriteList;

    /// <summary>
    /// boss提示动画
    /// </summary>
    [Header("boss提示动画")]
    public Animation bossTipAnim;

    /// <summary>
    /// 开始combo
    /// </summary>
    public void StartCombo()
    {
        // Does nothing while the dialog is inactive. Each call adds one to the combo, restarts the
        // 180-frame window and replays "ComoIn". A sound plays only for combos 1–4; higher counts
        // just update the text.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        comboObj.SetActive(true);
        comboBool = true;
        comboTime = 0;
        comboNum++;
        if (comboNum == 1)
        {
            MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.combo1);
        }
        if (comboNum == 2)
        {
            MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.combo2);
        }
        if (comboNum == 3)
        {
            MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.combo3);
        }
        if (comboNum == 4)
        {
            MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.combo4);
        }

        comboText.text = comboNum.ToString();
        comboAnim.Play("ComoIn");
    }
    /// <summary>
    /// Combo时间
    /// </summary>
    private void ComboTime()
    {
        // After 180 frames with no StartCombo, plays "ComoOut" from the start of layer 0 and
        // zeroes the count. comboObj is left active here.
        if (comboBool)
        {
            comboTime++;
            if (comboTime >= comboTimeAll)
            {
                comboAnim.Play("ComoOut",0,0);
                comboBool = false;
                comboTime = 0;
                comboNum = 0;
            }
        }
    }

    /// <summary>
    /// 显示多少杀的提示
    /// </summary>
    public void ShowKillAnim(int _index)
    {
        // _index picks the sprite from killSpriteList, so it must be a valid index into that list.
        killAnim.gameObject.SetActive(true);
        killNum.sprite = killSpriteList[_index];
    }

    /// <summary>
    /// Boss血条
    /// </summary>
    [Space(20)]
    [Header("Boss血条")]
    public GameObject bossBlood;
    /// <summary>
    /// Boss血条图片
    /// </summary>
    [Header("Boss血条图片")]
    public Image bossFillAm;
    /// <summary>
    /// Boss血条图片
    /// </summary>
    float bossFillA;
    /// <summary>
    /// Boss血条数值
    /// </summary>
    [Header("Boss血条数值")]
    public Text bossBloodNolume;
    /// <summary>
    /// Boss maximum health, set by ShowBossBlood and used as the divisor for the fill ratio.
    /// </summary>
    float bloodNolume = 0;
    /// <summary>
    /// Last health value shown, which becomes the starting point of the next number tween.
    /// </summary>
    float bloodNolume1 = 0;

    //初始化boss最大血量
    public void ShowBossBlood(float _bloodNolume)
    {
        // Sets both the maximum and the last shown value to the given health, fills the bar and
        // writes the number.
        bloodNolume = _bloodNolume;
        bloodNolume1 = bloodNolume;
        bossBlood.SetActive(true);
        bossBloodNolume.text = bloodNolume.ToString();
        bossFillAm.fillAmount = 1;
    }

    /// <summary>
    /// 减血
    /// </summary>
    public void ReduceBossBlood(float _blood)
    {
        // Takes the remaining health, not the damage dealt. With a maximum of 1000, a value of 750
        // tweens the fill to 0.75 and counts the text from the previous value down to 750 over 0.5
        // s. ShowBossBlood must run first to set the maximum.
        bossFillA = _blood / bloodNolume;
        bossFillAm.DOFillAmount(bossFillA, 0.5f);

        mReduceBloodSequence = DOTween.Sequence();
        // Auto-kill lets DOTween dispose of the sequence once it completes.
        mReduceBloodSequence.SetAutoKill(true);
        //进度条动画
        mReduceBloodSequence.Append(DOTween.To((value) =>
        {
            // Floors each tweened value and clamps it at zero, so a remaining value of -20 shows
            // 0.
            double temp = System.Math.Floor(value);
            if (temp <= 0)
            {
                temp = 0;
            }
            bossBloodNolume.text = temp + "";
        }, bloodNolume1, _blood, 0.5f));
        // Stored and clamped before the tween plays, so the next call starts from here and
        // OnComplete checks the latest value.
        bloodNolume1 = _blood;

        if (bloodNolume1 <= 0)
        {
            bloodNolume1 = 0;
        }

        // When the number tween finishes with the latest stored health at zero, the boss bar is
        // hidden.
        mReduceBloodSequence.OnComplete(() =>
        {
            if (bloodNolume1 <= 0)
            {
                bossBlood.SetActive(false);
            }
        });
    }

    /// <summary>
    /// 选择道具界面
    /// </summary>
    [Header("选择道具界面")]
    public Animation chooseItem;
    /// <summary>
    /// 三个道具
    /// </summary>
    [Header("三个道具")]
    public List<ChooseItem> chooseItemList;

    /// <summary>
    /// Sum of all skill config weights; RandomItem rolls from 0 up to, but not including, this
    /// value.
    /// </summary>
    int allNum = 0;
    /// <summary>
    /// Per-index weights copied from the skill config on each RandomItem call; their running sums
    /// form the roll ranges.
    /// </summary>
    int skill0 = 0;
    int skill1 = 0;
    int skill2 = 0;
    int skill3 = 0;
    int skill4 = 0;
    int skill5 = 0;
    int skill6 = 0;
    int skill7 = 0;
    /// <summary>
    /// 道具选择界面的道具播放动画的计时
    /// </summary>
    [Space(20)]
    [Header("道具选择界面的道具播放动画的计时")]
    public int chooseItemAnimTime = 0;

    /// <summary>
    /// 道具选择界面的播放动画
    /// </summary>
    public void ChooseItemAnim()
    {
        // While the item panel is active, counts frames in a 300-frame cycle. Frame 90 idles card
        // 1, 150 card 0 and 210 card 2, and a card is skipped while its ok object is active. The
        // counter is reset by OnShow, not when the panel hides.
        if (chooseItem.gameObject.activeInHierarchy)
        {
            chooseItemAnimTime++;
            if (chooseItemAnimTime == 90)
            {
                if (!chooseItemList[1].ok.activeInHierarchy)
                {
                    chooseItemList[1].anim.Play("ChooseCenterIdle");
                }
            }
            if (chooseItemAnimTime == 150)
            {
                if (!chooseItemList[0].ok.activeInHierarchy)
                {
                    chooseItemList[0].anim.Play("ChooseCenterIdle");
                }
            }
            if (chooseItemAnimTime == 210)
            {
                if (!chooseItemList[2].ok.activeInHierarchy)
                {
                    chooseItemList[2].anim.Play("ChooseCenterIdle");
                }
            }
            if (chooseItemAnimTime == 300)
            {
                chooseItemAnimTime = 0;
            }
        }
    }

    /// <summary>
    /// 背景卡片的黑色遮罩
    /// </summary>
    [Header("背景卡片的黑色遮罩")]
    public List<Sprite> bgMaskList;


    /// <summary>
    /// 当前场景的关卡进度
    /// </summary>
    [Header("当前场景的关卡进度")]
    public Text nowLv;

    /// <summary>
    /// Stage number within the current scene, kept between 1 and allLvNum by RefreshNowLv.
    /// </summary>
    int nowLvNum = 1;//当前关卡进度
    /// <summary>
    /// Stage count of the current scene, read from ScenesInfo.instance.allLv on each refresh.
    /// </summary>
    int allLvNum = 30;//当前场景的总关卡进度

    /// <summary>
    /// Maps lv_Id into 1–60, with 0 turned into 60: 61 gives 1, 60 gives 60, 125 gives 5. Reaching
    /// or passing the scene total caps the number and sets gameResult, so with allLv 30, lv_Id 30
    /// shows "Lv:30/30". Teaching values of 3 or less show a tutorial label in English or Chinese
    /// instead.
    /// </summary>
    public void RefreshNowLv()
    {
        nowLvNum = thisAppData.lv_Id % 60;
        if (nowLvNum == 0)
        {
            nowLvNum = 60;
        }

        allLvNum = ScenesInfo.instance.allLv;
        if (nowLvNum >= allLvNum)//通关
        {
            PlayerControl.instance.gameResult = true;
            nowLvNum = allLvNum;
        }
        if (thisAppData.teaching <= 3)
        {
            if (thisAppData.languageType == LanguageType.English)
            {
                nowLv.text = "Teaching:" + thisAppData.teaching.ToString();
            }
            else
            { nowLv.text = "教学:" + thisAppData.teaching.ToString(); }

        }
        else
        {
            nowLv.text = "Lv:" + nowLvNum + "/" + allLvNum;
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
        // Reports a level-1 start to statistics, then plays the start camera move; StartGameNow
        // begins only when mCameraMove calls back.
        SDKControl.Instance.DoStatisticsLevel(1, LevelStatus.Start);
        bossTipAnim.gameObject.SetActive(false);
        PlayerControl.instance.mCameraMove(() =>
        {
          StartCoroutine(StartGameNow());
        }, CameraState.Start);
    }

    private IEnumerator StartGameNow()
    {
        // Waits one frame at a time until ScenesInfo reports its data reset, so play never starts
        // on stale scene data.
        while (!ScenesInfo.instance.isResetData)
        {
            yield return null;
        }
        MonoSingleton<UIManager>.instance.HideDlg<LoadingDlg>(false);
        yield return new WaitForSeconds(0.3f);
        if ((TopLevelsDlg.instance != null) && TopLevelsDlg.instance.gameObject.activeInHierarchy)
        {
            TopLevelsDlg.instance.Alpha(0f, 1f, false);
        }
        // In match mode the player and AI start moving at once; otherwise both stay off here.
        if (DatasInfo.instance.matchBool)
        {
            PlayerControl.instance.gameStart = true;
            EnemyPool.instance.aiMoveBool = true;
        }
        else
        {
            PlayerControl.instance.gameStart = false;
            EnemyPool.instance.aiMoveBool = false;
        }
        bg.SetActive(false);
        chooseItem.gameObject.SetActive(false);
        PlayerControl.instance.uiPlayerCamera.SetActive(false);
        preventBtnBool = false;
        btnStartObj.SetActive(false);
        // Tutorial levels keep the AI frozen. Level 2 lets the player move with no overlay, levels
        // 1 and 3 show the tutorial with the player held, and level 3 also shows the countdown
        // with its "Big" animation.
        if (thisAppData.teaching == 1|| thisAppData.teaching == 2 || thisAppData.teaching == 3)
        {
            EnemyPool.instance.aiMoveBool = false;
            PlayerControl.instance.gameStart = false;
            if (thisAppData.teaching != 2)
            {
                ShowTeach(true);
            }
            else
            {
                PlayerControl.instance.gameStart = true;
            }

            if (thisAppData.teaching == 3)
            {
                ShowRunCountDown(true);
                runCountDown.PlayAnim("Big");
            }
        }
        else
        {
            // Outside the tutorial the countdown is shown and goTimeBool is on only outside match
            // mode; ShowRunCountDown itself does nothing in match mode.
            ShowRunCountDown(true);
            ShowTeach(false);
            if (!DatasInfo.instance.matchBool)
            {
                runCountDown.goTimeBool = true;
            }
            else
            {
                runCountDown.goTimeBool = false;
            }
        }

        // In match mode the countdown is hidden again after the set-up above.
        if (!DatasInfo.instance.matchBool)
        {
            nowLv.gameObject.SetActive(true);
        }
        else
        {
            runCountDown.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示关卡教学
    /// </summary>
    public void ShowTeach(bool _show)
    {
        // The tutorial overlay and its camera are always switched together.
        teach.SetActive(_show);
        PlayerControl.instance.teachCamera.SetActive(_show);
    }

    /// <summary>
    /// 关卡教学
    /// </summary>
    [Header("关卡教学")]
    public GameObject teach;

    /// <summary>
    /// 游戏倒计时
    /// </summary>
    [Header("游戏倒计时")]
    public RunCountDown runCountDown;
    /// <summary>
    /// 步数
    /// </summary>
    [Header("步数")]
    public StepsCountDown stepsCountDown;

    /// <summary>
    /// Time-type scenes use runCountDown and other scene types use stepsCountDown, with the unused
    /// one hidden. Both Init calls pass false as the first argument only on tutorial level 3.
    /// </summary>
    public void ShowRunCountDown(bool _show)
    {
        if (!DatasInfo.instance.matchBool)
        {
            if (ScenesInfo.instance.gameType == Enums.GameType.time)
            {
                stepsCountDown.gameObject.SetActive(false);
                runCountDown.gameObject.SetActive(_show);
                if (_show)
                {
                    if (AppData.instance.teaching == 3)
                    {
                        runCountDown.Init(false, false);
                    }
                    else
                    {
                        runCountDown.Init(true, false);
                    }
                }
            }
            else
            {
                runCountDown.gameObject.SetActive(false);
                stepsCountDown.gameObject.SetActive(_show);
                if (_show)
                {
                    if (AppData.instance.teaching == 3)
                    {
                        stepsCountDown.Init(false, false);
                    }
                    else
                    {
                        stepsCountDown.Init(true, false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 警告动画
    /// </summary>
    [Header("警告动画")]
    public Animator redWarning;

    /// <summary>
    /// Each show replays "RedWarning" from normalized time 0, so repeated calls restart it.
    /// </summary>
    public void ShowRedWarning(bool _show)
    {
        redWarning.gameObject.SetActive(_show);
        if (_show)
        {
            redWarning.Play("RedWarning", 0, 0);
        }
    }

    //更新攻击力和血量
    public void RefreshAtkHp()
    {
        // Up to 4 health shows one icon per point: health 3 turns on the first three, and 2.5
        // turns on two because i ≤ 1.5. It selects layout 0; above 4, layout 1 shows "xN" instead.
        // The text is always written with the value truncated, so 5.7 becomes "x5".
        if (PlayerControl.instance.bloodVolume <= 4)
        {
            showAtkHpFour = 0;
            for (int i = 0; i < hpInfo.atkHpFourList.Count; i++)
            {
                if (i <= PlayerControl.instance.bloodVolume - 1)
                {
                    hpInfo.atkHpFourList[i].SetActive(true);
                }
                else
                {
                    hpInfo.atkHpFourList[i].SetActive(false);
                }
            }
        }
        else
        {
            showAtkHpFour = 1;
        }
        hpInfo.atkHpMoreText.text = "x" + (int)PlayerControl.instance.bloodVolume;

        // Only the atkHpobjList entry whose index equals showAtkHpFour stays active.
        for (int i = 0; i < hpInfo.atkHpobjList.Count; i++)
        {
            if (showAtkHpFour == i)
            {
                hpInfo.atkHpobjList[i].SetActive(true);
            }
            else
            {
                hpInfo.atkHpobjList[i].SetActive(false);
            }
        }

        // Attack follows the same 4-or-less icon rule and layout choice as health.
        if (PlayerControl.instance.attackNum <= 4)
        {
            showAtkHpFour = 0;
            for (int i = 0; i < atkInfo.atkHpFourList.Count; i++)
            {
                if (i <= PlayerControl.instance.attackNum - 1)
                {
                    atkInfo.atkHpFourList[i].SetActive(true);
                }
                else
                {
                    atkInfo.atkHpFourList[i].SetActive(false);
                }
            }
        }
        else
        {
            showAtkHpFour = 1;
        }
        for (int i = 0; i < atkInfo.atkHpobjList.Count; i++)
        {
            if (showAtkHpFour == i)
            {
                atkInfo.atkHpobjList[i].SetActive(true);
            }
            else
            {
                atkInfo.atkHpobjList[i].SetActive(false);
            }
        }
        atkInfo.atkHpMoreText.text = "x" + (int)PlayerControl.instance.attackNum;

        // While trying a hero, the icon comes from tryId instead of the current player; the weapon
        // icon follows the same rule when trying a weapon.
        if (AppData.instance.tryType == TryType.Hero)
        {
            heroIcon.sprite = MonoSingleton<UIManager>.instance.heroList[AppData.instance.tryId];
        }
        else
        {
            heroIcon.sprite = MonoSingleton<UIManager>.instance.heroList[AppData.instance.nowPlayerId];
        }

        if (AppData.instance.tryType == TryType.Weapon)
        {
            weaponIcon.sprite = MonoSingleton<UIManager>.instance.weaponIcon[AppData.instance.tryId];
        }
        else
        {
            weaponIcon.sprite = MonoSingleton<UIManager>.instance.weaponIcon[AppData.instance.weaponId];
        }
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    [Header("攻击力")]
    public ResultAtkHPInfo atkInfo;
    /// <summary>
    /// 血量
    /// </summary>
    [Header("血量")]
    public ResultAtkHPInfo hpInfo;
    /// <summary>
    /// 选中角色icon
    /// </summary>
    [Header("选中角色icon")]
    public Image heroIcon;
    /// <summary>
    /// 选中武器icon
    /// </summary>
    [Header("选中武器icon")]
    public Image weaponIcon;

    /// <summary>
    /// 竞速
    /// </summary>
    [Header("竞速")]
    public RunMatch runMatch;

    /// <summary>
    /// Layout index, 0 for icons and 1 for counts, reused for health and then for attack within one
    /// RefreshAtkHp call.
    /// </summary>
    int showAtkHpFour;

    Vector3 startV3 = new Vector3(0f, 12.7f, -4.3f);
    Vector3 startQu = new Vector3(67f, 0f, 0f);
    Vector2 v2 = new Vector2(0f, 0f);

    /// <summary>
    /// Holds the latest boss-health sequence; each ReduceBossBlood replaces it with a new one.
    /// </summary>
    Sequence mReduceBloodSequence;
}
