/*
 * Revive prompt with two layouts: the normal block offers extra steps or seconds depending on the
 * game type, and the match block runs a seconds countdown. OnEnable resets the countdown and
 * buttons and picks the layout from DatasInfo.matchBool. OnShow picks which normal-mode button
 * appears and requests an interstitial, and Update ticks the countdown one second per 60 frames.
 * Timeout, the close button and a completed revive video each disable all four buttons, stop the
 * countdown and go through Hide, which plays the exit animation before running the follow-up and
 * closing the dialog. Close and timeout return to the main layer or open the match result dialog,
 * while a completed video resumes play through LoadIngAnimBack3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Enums;
using LitJson;

/// <summary>
/// 复活面板
/// </summary>
public class ReviveDlg : BaseDlg
{
    /// <summary>
    /// 正常情况的关卡
    /// </summary>
    [Header("正常的复活")]
    public GameObject normal;

    /// <summary>
    /// 灭火计划和竞速的选择
    /// </summary>
    [Header("竞速复活")]
    public GameObject match;

    /// <summary>
    /// Only the match layout sets this to true in OnEnable; the normal layout turns it off, so in
    /// normal levels the countdown never advances and the panel waits for a button.
    /// </summary>
    [Header("开始倒计时")]
    public bool goTimeBool = true;   
    /// <summary>
    /// 倒计时文本
    /// </summary>
    [Header("倒计时文本")]
    public Text countDownText;

    /// <summary>
    /// Seconds the countdown starts from; OnEnable copies it into allTime2, so each showing
    /// restarts at 9.
    /// </summary>
    [Header("倒计时总时长")]
    private int allTime = 9;

    /// <summary>
    /// Seconds left, written to both countdown texts every frame and reduced by CountDown and by
    /// the quicken button.
    /// </summary>
    private int allTime2;

    /// <summary>
    /// Frame counter inside the current second; 60 frames make one tick.
    /// </summary>
    private int timeGo;
    /// <summary>
    /// 复活按钮
    /// </summary>
    [Header("复活按钮")]
    public Button reviveBtn;
    /// <summary>
    /// 放弃按钮
    /// </summary>
    [Header("重来按钮")]
    public Button continueBtn;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    [Header("关闭按钮")]
    public Button closeBtn;

    private int timeShowGo;
    [Header("多久显示关闭按钮帧")]
    private int timeShowCloseBtn = 180;

    private bool timeShowBool = true;

    /// <summary>
    /// 数字跳动动画
    /// </summary>
    [Header("数字跳动动画")]
    public Animation reviveAnim;

    /// <summary>
    /// 进出场动画
    /// </summary>
    [Header("进出场动画")]
    public Animation centerAnim;

    /// <summary>
    /// 中英文标题
    /// </summary>
    [Header("中英文标题")]
    public Image title;
    [Header("中英文标题图片")]
    public List<Sprite> titleSprite;

    /// <summary>
    /// 步数复活节点
    /// </summary>
    [Header("步数复活节点")]
    public GameObject stepsObj;
    /// <summary>
    /// 恢复的不是
    /// </summary>
    [Header("恢复的不是")]
    public Text stepsText;
    /// <summary>
    /// 点击加快
    /// </summary>
    [Header("点击加快")]
    public GameObject quickenBtn;

    /// <summary>
    /// 时间复活节点
    /// </summary>
    [Header("时间复活节点")]
    public GameObject timeObj;
    /// <summary>
    /// 添加的时间
    /// </summary>
    [Header("添加的时间")]
    public Text timeText;

    /// <summary>
    /// 竞速
    /// </summary>
    [Space(30f)]
    [Header("耗时")]
    public Text matchTime;
    /// <summary>
    /// 倒计时文字
    /// </summary>
    [Header("竞速")]
    [Header("竞速倒计时文本")]
    public Text matchCountDownText;
    /// <summary>
    /// 竞速关闭按钮
    /// </summary>
    [Header("竞速关闭按钮")]
    public Button matchCloseBtn;
    /// <summary>
    /// 竞速复活按钮
    /// </summary>
    [Header("竞速复活按钮")]
    public Button matchReviveBtn;

    /// <summary>
    /// For normal levels this chooses the visible button, and for match levels it shows the time
    /// used so far from the running match; in both cases it then requests an interstitial for the
    /// matching placement.
    /// </summary>
    public override void OnShow(object obj)
    {
        base.OnShow(obj);

        if (!DatasInfo.instance.matchBool)
        {
            // With ads on, the player gets the video revive button; with ads off, only the
            // continue button is offered instead.
            if (AppData.instance.isShowAd)
            {
                continueBtn.gameObject.SetActive(false);
                reviveBtn.gameObject.SetActive(true);
            }
            else
            {
                reviveBtn.gameObject.SetActive(false);
                continueBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            matchTime.text = "当前用时：" + RunDlg.instance.runMatch.goTime2;
        }

        // Normal levels report the interstitial under BreakThrough and match levels under Racing,
        // as the revive video does.
        ZenroTroSDK.AdPlace adPlace = !DatasInfo.instance.matchBool ? ZenroTroSDK.AdPlace.BreakThrough : ZenroTroSDK.AdPlace.Racing;
        MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.INTERSTITIAL, adPlace);
    }

    /// <summary>
    /// Runs each time the panel is activated and resets state left over from the previous showing,
    /// including the buttons that every exit path disables.
    /// </summary>
    private void OnEnable()
    {
        // titleSprite must hold at least two entries: index 0 for Chinese and index 1 for every
        // other language.
        if (AppData.instance.languageType == LanguageType.Chinese)
        {
            title.sprite = titleSprite[0];
        }
        else
        {
            title.sprite = titleSprite[1];
        }

        closeBtn.enabled = true;
        reviveBtn.enabled = true;
        matchCloseBtn.enabled = true;
        matchReviveBtn.enabled = true;

        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "Revive", "showRevive" },
        };
        SDKControl.Instance.DoStatisticsEvent("5", "Revive", JsonMapper.ToJson(parameters));

        // Restarts the countdown: with allTime at 9, the match text shows 9 and reaches 0 after 9
        // ticks, about 540 frames.
        allTime2 = allTime;
        timeGo = 0;
        timeShowGo = 0;
        // Hidden first and then shown again by both normal branches, so only the match layout
        // keeps this button off.
        closeBtn.gameObject.SetActive(false);
        if (!DatasInfo.instance.matchBool)
        {
            normal.SetActive(true);
            match.SetActive(false);

            // Timed levels offer extra seconds and other levels offer extra steps; each branch
            // shows only its own node and hides the digit animation.
            if (ScenesInfo.instance.gameType == GameType.time)
            {
                quickenBtn.SetActive(false);

                stepsObj.SetActive(false);
                timeObj.SetActive(true);

                timeText.text = string.Format("+{0}s", DatasInfo.instance.reviveTimes);

                reviveAnim.gameObject.SetActive(false);

                closeBtn.gameObject.SetActive(true);

                goTimeBool = false;
            }
            else
            {
                timeObj.SetActive(false);
                quickenBtn.SetActive(false);

                closeBtn.gameObject.SetActive(true);

                stepsText.text = "+" + DatasInfo.instance.reviveSteps;

                reviveAnim.gameObject.SetActive(false);

                goTimeBool = false;

                stepsObj.SetActive(true);
            }
        }
        else
        {
            // Only match levels run the automatic countdown.
            goTimeBool = true;
            normal.SetActive(false);
            match.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        CountDown();
    }

    /// <summary>
    /// Counts frames rather than real time, so a tick lasts 60 frames whatever the frame rate, and
    /// it pauses while a video ad plays. On reaching zero it takes the same exit as the close
    /// button.
    /// </summary>
    private void CountDown()
    {
        if (goTimeBool && !SDKControl.Instance.videoAdPlayingBool)
        {
            timeGo++;
            // timeGo is reset to 0 on each hit, so this fires on every 60th frame after the last
            // tick.
            if (timeGo % 60 == 0)
            {
                reviveAnim.Play("ReviveAnim");

                timeGo = 0;
                allTime2--;

                // Example: at allTime2 1, the next tick makes it 0 and ends the panel; if the
                // quicken button already left it at 0, the tick makes it -1, which this clamps
                // back to 0.
                if (allTime2 <= 0)
                {
                    matchCloseBtn.enabled = false;
                    matchReviveBtn.enabled = false;
                    closeBtn.enabled = false;
                    reviveBtn.enabled = false;
                    allTime2 = 0;
                    goTimeBool = false;
                    // goTimeBool was cleared above, so this exit starts only once even though Hide
                    // waits over later frames for the animation.
                    Hide(() =>
                    {
                        if (!DatasInfo.instance.matchBool)
                        {
                            BackMain();
                        }
                        else
                        {
                            MonoSingleton<UIManager>.instance.ShowDlg<MatchResultDlg>();
                        }
                    });
                }
            }
        }

        // Both texts update every frame, even after the countdown stops, so the last value stays
        // shown.
        countDownText.text = allTime2.ToString();
        matchCountDownText.text = allTime2.ToString();
    }

    /// <summary>
    /// Dispatches on the clicked button's GameObject name, so the scene objects must be named
    /// exactly as these cases.
    /// </summary>
    public void OnClickBtnList(Button btn)
    {
        MonoSingleton<SoundManager>.instance.Play(SoundId.UIBtn, false);
        switch (btn.name)
        {
            case "ReviveBtn":
                Dictionary<string, string> parameters = new Dictionary<string, string>
                    {
                        { "Revive", "clickRevive" },
                    };
                SDKControl.Instance.DoStatisticsEvent("5", "Revive", JsonMapper.ToJson(parameters));

                if (!DatasInfo.instance.matchBool)
                {
                    // The video result comes back through OnAdCallBack; meanwhile the countdown
                    // pauses because CountDown checks videoAdPlayingBool.
                    MonoSingleton<ZenroTroSDK>.instance.Resurrection(ZenroTroSDK.AdPlace.BreakThrough, OnAdCallBack);
                }
                else
                {
                    MonoSingleton<ZenroTroSDK>.instance.Resurrection(ZenroTroSDK.AdPlace.Racing, OnAdCallBack);
                }
                break;
            // Buttons are locked and the countdown stopped before the exit animation, so neither a
            // second tap nor a timeout can start another Hide.
            case "CloseBtn":
                closeBtn.enabled = false;
                reviveBtn.enabled = false;
                matchCloseBtn.enabled = false;
                matchReviveBtn.enabled = false;
                goTimeBool = false;
                Hide(() =>
                {
                    if (!DatasInfo.instance.matchBool)
                    {
                        BackMain();
                    }
                    else
                    {
                        MonoSingleton<UIManager>.instance.ShowDlg<MatchResultDlg>();
                    }
                });
                break;
            case "QuickenBtn":
                // Skips one second without the tick animation. It never hides the panel itself;
                // the next CountDown tick does that once this value has reached 0.
                allTime2--;
                if (allTime2 <= 0)
                {
                    allTime2 = 0;
                }
                break;
        }
    }

    #region 返回按钮
    /// <summary>
    /// Abandons the run: clears the try mode, resets the run UI, the bullets and the player, then
    /// swaps RunDlg for the main layer.
    /// </summary>
    private void BackMain()
    {
        AppData.instance.tryType = TryType.No;

        RunDlg.instance.runCountDown.PlayAnim("Idle");

        MonoSingleton<UIManager>.instance.HideDlg<TopLevelsDlg>(false);
        RunDlg.instance.comboObj.SetActive(false);
        AiBulletPool.instance.RestoreAll();
        AppData.instance.firstMain = false;
        // Long screens place the level info at y -122 and others at -140.
        if (TopLevelsDlg.instance != null)
        {
            TopLevelsDlg.instance.lvInfo.localPosition =
                    new Vector3(0f, MonoSingleton<App>.instance.longScreen ? -122 : -140, 0f);
        }
        PlayerControl.instance.Init();
        PlayerControl.instance.Recovery();

        MonoSingleton<UIManager>.instance.HideDlg<RunDlg>(false);
        MonoSingleton<UIManager>.instance.ShowLayer<MainLayer>();
    }
    #endregion

    #region 向下走出动画

    /// <summary>
    /// 安卓UI向下走出动画
    /// </summary>
    /// <param name="act"></param>
    private void Hide(System.Action act = null)
    {
        // The follow-up act runs only after UIManager.AnimListener reports that CenterOut has
        // finished, and it runs before this dialog is hidden.
        centerAnim.Play("CenterOut");
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(centerAnim, "CenterOut", () =>
        {
            act?.Invoke();
            // Cleared after one call, so a repeated call of this callback would not run the action
            // again.
            act = null;
            MonoSingleton<UIManager>.instance.HideDlg<ReviveDlg>(false);
        }));
    }
    #endregion

    #region 进场动画
    /// <summary>
    /// 加载气泡动画
    /// </summary>
    public void LoadIngAnimBack3()
    {
        // Resumes play after a revive: closes any result dialogs, revives the player, restores the
        // level info position and fade, and lets the player, the AI and the run buttons act again.
        MonoSingleton<UIManager>.instance.HideDlg<LevelResultDlg>(false);
        MonoSingleton<UIManager>.instance.HideDlg<MatchResultDlg>(false);
        PlayerControl.instance.BeReborn();
        if (TopLevelsDlg.instance != null)
        {
            if (MonoSingleton<App>.instance.longScreen)
            {
                TopLevelsDlg.instance.lvInfo.localPosition = new Vector3(0f, -122f, 0f);
            }
            else
            {
                TopLevelsDlg.instance.lvInfo.localPosition = new Vector3(0f, -140f, 0f);
            }

            TopLevelsDlg.instance.Alpha(0f, 1.2f);
        }
        PlayerControl.instance.uiPlayerCamera.SetActive(false);
        PlayerControl.instance.gameStart = true;
        EnemyPool.instance.aiMoveBool = true;
        RunDlg.instance.preventBtnBool = false;
    }
    #endregion

    /// <summary>
    /// Receives the outcome of the revive video. On success the panel exits and play resumes once
    /// the animation ends. On failure the panel stays open with its countdown still running, and
    /// only the incomplete outcome is logged.
    /// </summary>
    public void OnAdCallBack(bool isSuccess)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        Debug.Log(isSuccess);
        if (isSuccess)
        {

            // Buttons are locked at once so a second tap cannot request another ad while the exit
            // animation runs, and the countdown stops so it cannot time out during it.
            closeBtn.enabled = false;
            reviveBtn.enabled = false;
            matchCloseBtn.enabled = false;
            matchReviveBtn.enabled = false;
            goTimeBool = false;
            parameters.Add("adComplete", "complete");
            Hide(() =>
            {
                // In the tutorial, the countdown matching the game type (seconds or steps) is
                // reinitialised before play resumes.
                if (AppData.instance.teachingBool)
                {
                    if (ScenesInfo.instance.gameType == GameType.time)
                    {
                        RunDlg.instance.runCountDown.Init(true, true);
                    }
                    else
                    {
                        RunDlg.instance.stepsCountDown.Init(true, true);
                    }
                }

                LoadIngAnimBack3();
                PlayerControl.instance.TestGameOver();

                Dictionary<string, string> parameters2 = new Dictionary<string, string>
                    {
                        { "Revive", "adBackRevive" },
                    };
                SDKControl.Instance.DoStatisticsEvent("5", "Revive", JsonMapper.ToJson(parameters2));
            });

        }
        else
        {
            parameters.Add("adComplete", "incomplete");
        }

        // Logged at once for both outcomes, before any exit animation ends.
        SDKControl.Instance.DoStatisticsEvent("5", "adWatch", JsonMapper.ToJson(parameters));
    }
}
