/*
 * Level result screen. OnShow picks the next locked item as a prize preview, marks win or loss,
 * updates reward progress, chooses the buttons and shows an interstitial ad. Progress lives in
 * AppData.rewardNum; at 100 or more, ShowReward swaps the bar for a claim button and queries the
 * SDK for a red-packet reward. Filling progress and claiming each require a completed video ad.
 * Next and Again restart play through StartGame, while the close button returns to the main layer;
 * both routes wait for CenterOut before changing screens.
 */
using Datas;
using DG.Tweening;
using Enums;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultDlg : BaseDlg
{
    AppData _thisAppData;
    /// <summary>
    /// Caches AppData.instance on first use; while the singleton is still null, each access looks
    /// it up again.
    /// </summary>
    AppData ThisAppData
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

    [Header("进出场动画")]
    public Animation anim;

    [Header("奖励类型")]
    public TryType rewardType;
    [Header("奖励ID")]
    int rewardId = 1;

    [Header("标题")]
    public Text title;

    /// <summary>
    /// Index 0 colours the win title and index 1 the loss title, selected through showId.
    /// </summary>
    public List<Color> titleColor;

    string titleStr = "";//标题
    string rewardNameStr = "";
    int showId;

    //=============当前获得的奖励=====================
    [Header("有奖励")]
    public GameObject reward;
    [Header("没有有奖励")]
    public GameObject noReward;

    [Header("返回主页按钮")]
    public GameObject clostBtn;
    [Header("立即填满按钮")]
    public GameObject now100Btn;
    [Header("下一关按钮")]
    public GameObject nextBtn;
    [Header("获得按钮")]
    public GameObject getBtn;
    [Header("重新玩按钮")]
    public GameObject againBtn;

    [Header("奖励进度条")]
    public Image rawImage;
    [Header("奖励进百分比")]
    public Text rawFilledNum;

    [Header("当前关卡")]
    public Text lv;

    [Header("奖励的类型")]
    public Text rewardName;

    [Header("红包")]
    public Transform redBagContainer;

    /// <summary>
    /// Reward from the SDK query in ShowReward. It stays null until that callback runs, and GetBtn
    /// skips the server claim while it is null.
    /// </summary>
    GameReward gameReward;

    [Header("底")]
    public GameObject di;
    /// <summary>
    /// 显示
    /// </summary>
    public override void OnShow(object obj)
    {
        redBagContainer.gameObject.SetActive(false);
        gameReward = null;
        di.SetActive(false);
        // ShowType runs first because the localized reward name below depends on the type it
        // returns.
        rewardType = ShowType();

        // Counts the results shown. Progress gains and the reward panel start only once it reaches
        // 4, so the first three results give no progress.
        AppData.instance.teaching++;

        if (ThisAppData.languageType == LanguageType.Chinese)
        {
            titleStr = "关卡:";

            // With type No, none of these branches run and the name keeps its text from the
            // previous show; the reward panel is hidden in that case.
            if (rewardType == TryType.Hero)
            {
                rewardNameStr = "新角色";
            }
            if (rewardType == TryType.Weapon)
            {
                rewardNameStr = "新武器";
            }
            if (rewardType == TryType.Effect)
            {
                rewardNameStr = "新特效";
            }
        }
        else
        {
            titleStr = "Level:";
            if (rewardType == TryType.Hero)
            {
                rewardNameStr = "New Hero";
            }
            if (rewardType == TryType.Weapon)
            {
                rewardNameStr = "New Weapon";
            }
            if (rewardType == TryType.Effect)
            {
                rewardNameStr = "New Effect";
            }
        }
        // Uses titleStr as the level prefix before it is reused for the win or loss title.
        lv.text = titleStr + ThisAppData.lv_Id.ToString();
        rewardName.text = rewardNameStr;

        AppData.instance.tryType = TryType.No;
        RunDlg.instance.runCountDown.PlayAnim("Idle");
        MonoSingleton<UIManager>.instance.HideDlg<TopLevelsDlg>(false);
        RunDlg.instance.comboObj.SetActive(false);

        // A dead player always counts as a loss, whatever gameResult held.
        if (PlayerControl.instance.dieBool)
        {
            PlayerControl.instance.gameResult = false;
        }

        if (PlayerControl.instance.gameResult)
        {
            showId = 0;
            if (ThisAppData.languageType == LanguageType.Chinese)
            {
                titleStr = "成功";
            }
            else
            {
                titleStr = "Complete";
            }
        }
        else
        {
            showId = 1;
            if (ThisAppData.languageType == LanguageType.Chinese)
            {
                titleStr = "失败";
            }
            else
            {
                titleStr = "Failure";
            }
        }
        title.text = titleStr;
        title.color = titleColor[showId];

        if (PlayerControl.instance.gameResult)
        {
            MonoSingleton<SoundManager>.instance.Play(SoundId.win);

            // Example: at 60 with a level reward of 25, progress becomes 85. Losses add nothing.
            if (AppData.instance.teaching >= 4)
            {
                ThisAppData.rewardNum += DatasInfo.instance.rewardNum;
            }
            nextBtn.SetActive(true);
            againBtn.SetActive(false);
        }
        else
        {
            
            nextBtn.SetActive(false);
            againBtn.SetActive(true);
            SDKControl.Instance.DoStatisticsLevel(1, SDKs.LevelStatus.Fail);
            MonoSingleton<SoundManager>.instance.Play(SoundId.lose);

            // On a loss with haveInterBool set, the SDK flag showInieBool is cleared if it was on.
            if (AppData.instance.haveInterBool && AppData.instance.haveInterBool)
            {
                if (SDKControl.Instance.showInieBool)
                {
                    SDKControl.Instance.showInieBool = false;
                }
            }
        }

        // Called after rewardNum is updated, so the bar or claim button reflects this level's
        // gain.
        ShowReward();

        if (AppData.instance.teaching >= 4 && rewardType != TryType.No)
        {
            reward.SetActive(true);
            noReward.SetActive(false);
        }
        else
        {
            reward.SetActive(false);
            noReward.SetActive(true);
        }

        // When the current theme's completed levels reach its level total, only replay is offered,
        // overriding the next button set on a win.
        if (AppData.instance.scenesLevelOK[ScenesInfo.instance.themeIndex] >= AppData.instance.scenesLevelAll[ScenesInfo.instance.themeIndex])
        {
            againBtn.SetActive(true);
            nextBtn.SetActive(false);
        }
        MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.INTERSTITIAL,ZenroTroSDK.AdPlace.BreakThrough);
        base.OnShow(obj);
    }

    public void OnClickList(GameObject btnName)
    {
        MonoSingleton<SoundManager>.instance.Play(SoundId.UIBtn);

        // Buttons are matched by GameObject name, so the case strings must match the scene names
        // exactly, including ClostBtn.
        switch (btnName.name)
        {
            case "ClostBtn":
                AiBulletPool.instance.RestoreAll();
                 LoadIngAnimBack2();
                break;
            case "NextBtn":
            // Both buttons take the same restart path with no delay; StartGame makes no
            // distinction between them.
            case "AgainBtn":
                StartCoroutine(StartGame(0));
                break;
            case "Now100Btn":
                // Only a completed video (callback true) fills progress to 100, after which
                // ShowReward switches to the claim state.
                MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.VIDEO, ZenroTroSDK.AdPlace.BreakThrough, (b) =>
                {
                    if (b)
                    {
                        ThisAppData.rewardNum = 100;
                        ShowReward();

                    }
                });
                break;
            case "GetBtn":
                {
                    MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.VIDEO, ZenroTroSDK.AdPlace.BreakThrough, (b) =>
                    {
                        if (b)
                        {
                            // The server claim is sent only if the query has answered; the local
                            // unlock below runs either way.
                            if (gameReward != null)
                            {
                                MonoSingleton<ZenroTroSDK>.instance.ReceiveReward(ZenroTroSDK.AdPlace.BreakThrough,
                                    gameReward.flowId);
                            }
                            if (rewardType == TryType.Hero)
                            {
                                RewardPlayer.instance.PlayAnim();
                                RewardPlayer.instance.Init(rewardId, true);
                                if (MainLayer.instance != null)
                                {
                                    MainLayer.instance.HeroItemInit();
                                }
                                ThisAppData.nowPlayerId = rewardId;
                                // The won item is both unlocked and equipped, using the index
                                // ShowType stored in rewardId.
                                ThisAppData.lockPlayerBool[rewardId] = true;
                            }

                            if (rewardType == TryType.Weapon)
                            {
                                
                                ThisAppData.weaponId = rewardId;
                                ThisAppData.unLockWeaponBool[rewardId] = true;
                            }
                            if (rewardType == TryType.Effect)
                            {
                                ThisAppData.tailId = rewardId;
                                ThisAppData.unLockTailBool[rewardId] = true;
                            }
                            PlayerControl.instance.ShowPlayerObj();
                            getBtn.SetActive(false);
                            now100Btn.SetActive(false);
                            // Progress restarts from zero after a claim.
                            ThisAppData.rewardNum = 0;
                        }
                    });
                    break;
                }
        }
    }

    public void LoadIngAnimBack2()
    {
        AppData.instance.firstMain = false;
        // Restores the level info panel position: -122 on long screens and -140 otherwise.
        if (TopLevelsDlg.instance != null)
        {
            if (App.instance.longScreen)
            {
                TopLevelsDlg.instance.lvInfo.localPosition = new Vector3(0, -122f, 0);
            }
            else
            {
                TopLevelsDlg.instance.lvInfo.localPosition = new Vector3(0, -140f, 0);
            }
        }

        anim.Play("CenterOut");
        // All screen changes wait for CenterOut to finish. The dialog hides itself first, then the
        // player is reset and RunDlg is swapped for MainLayer.
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(anim, "CenterOut",
            () =>
            {
                MonoSingleton<UIManager>.instance.HideDlg<ResultDlg>(false);
                PlayerControl.instance.Init();
                PlayerControl.instance.Recovery();
                MonoSingleton<UIManager>.instance.HideDlg<RunDlg>(false);
                MonoSingleton<UIManager>.instance.ShowLayer<MainLayer>();
            }));
    }

    void Update()
    {

    }

    /// <summary>
    /// The default delay is 2 seconds, but OnClickList passes 0 for an immediate exit.
    /// </summary>
    IEnumerator StartGame(float _time = 2)
    {
        yield return new WaitForSeconds(_time);
        anim.Play("CenterOut");//动画显示
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(anim, "CenterOut",
            () =>
            {
                // Per-level counters are cleared before the next run's HUD and player are
                // initialised.
                ScenesInfo.instance.killNum = 0;
                ScenesInfo.instance.totaldamage = 0;
                MonoSingleton<UIManager>.instance.ShowDlg<TopLevelsDlg>();
                TopLevelsDlg.instance.Init(true);
                MonoSingleton<UIManager>.instance.HideLayer<MainLayer>(false);
                MonoSingleton<UIManager>.instance.ShowDlg<RunDlg>();
                RunDlg.instance.RefreshNowLv();
                MonoSingleton<UIManager>.instance.firstBool = false;
                PlayerControl.instance.Init();
                RunDlg.instance.Init();
                PlayerControl.instance.otherHp = 0;
                PlayerControl.instance.otherHpMax = 0;
                PlayerControl.instance.DAMAGE_REDUCESlider.gameObject.SetActive(false);
                RunDlg.instance.lvMoneyNum = 0;
                // The race starts only in this callback, which hides the UI player camera, unlocks
                // input, starts the countdown and calls RunDlg.StartGame.
                PlayerControl.instance.mCameraMove(() =>
                {
                    PlayerControl.instance.uiPlayerCamera.SetActive(false);
                    RunDlg.instance.preventBtnBool = false;
                    RunDlg.instance.runCountDown.goTimeBool = true;
                    RunDlg.instance.StartGame();
                }, CameraState.End);
                PlayerControl.instance.Recovery();
                MonoSingleton<UIManager>.instance.HideDlg<ResultDlg>(false);
            }));
    }

    /// <summary>
    /// 显示奖励
    /// </summary>
    void ShowReward()
    {
        // At 100 or more, the progress bar gives way to the claim button and a server query; the
        // red-packet container appears only when that query answers.
        if (ThisAppData.rewardNum >= 100)
        {
            rawImage.gameObject.SetActive(false);
            rawFilledNum.gameObject.SetActive(false);
            now100Btn.SetActive(false);
            getBtn.SetActive(true);
            gameReward = null;
            MonoSingleton<ZenroTroSDK>.instance.QueryResult(ZenroTroSDK.AdPlace.BreakThrough,
                ScenesInfo.instance.scenesId,
                AppData.instance.lv_Id,
                -1,
                (s) =>
                {
                    gameReward = s;
                    redBagContainer.gameObject.SetActive(true);

                });
        }
        else
        {
            // The int cast drops any fraction from the percentage label.
            rawFilledNum.text = ((int)ThisAppData.rewardNum).ToString() + "%";
            rawImage.fillAmount = (1 - ThisAppData.rewardNum / 100);
            rawImage.gameObject.SetActive(true);
            rawFilledNum.gameObject.SetActive(true);
            // The fill-now button is offered only when ads are enabled in AppData.
            if (AppData.instance.isShowAd)
            {
                now100Btn.SetActive(true);
            }
            else
            {
                now100Btn.SetActive(false);
            }
            getBtn.SetActive(false);
        }
    }


    /// <summary>
    /// Scans effects, then weapons, then heroes, each taking its lowest locked index. Later scans
    /// overwrite earlier ones, so a locked hero beats a weapon, which beats an effect. Example:
    /// tails [true,false], all weapons unlocked and players [true,true,false] give Hero with
    /// rewardId 2.
    /// </summary>
    TryType ShowType()
    {
        TryType type = TryType.No;
        for (int i = 0; i < ThisAppData.unLockTailBool.Count; i++)
        {
            if (!ThisAppData.unLockTailBool[i])
            {
                type = TryType.Effect;
                rewardId = i;
                break;
            }
        }
        for (int i = 0; i < ThisAppData.unLockWeaponBool.Count; i++)
        {
            if (!ThisAppData.unLockWeaponBool[i])
            {
                type = TryType.Weapon;
                rewardId = i;
                break;
            }
        }
        for (int i = 0; i < ThisAppData.lockPlayerBool.Count; i++)
        {
            if (!ThisAppData.lockPlayerBool[i])
            {
                type = TryType.Hero;
                rewardId = i;
                break;
            }
        }

        // Sets up the RewardPlayer preview: a hero is shown on the base di, a weapon is shown
        // alone, and an effect is shown on the currently selected player.
        if (type == TryType.Hero)
        {
            RewardPlayer.instance.ShowType(0);
            RewardPlayer.instance.Init(rewardId, true);
            di.SetActive(true);
        }
        if (type == TryType.Weapon)
        {
            RewardPlayer.instance.ShowType(2);
            RewardPlayer.instance.ShowWeapon(rewardId);
        }
        if (type == TryType.Effect)
        {
            RewardPlayer.instance.Init(ThisAppData.nowPlayerId, true);
            RewardPlayer.instance.ShowType(1);
            RewardPlayer.instance.ShowTrialList(rewardId);
        }
        return type;
    }
}
