/*
 * Drives the main menu layer, which shows the player's profile and currency, the hero, weapon and
 * trail selection tabs, three stat-upgrade rows, and a shared buy button. OnShow rebuilds all of
 * this each time the layer opens, and a registered "OnUserDataChanged" message runs a smaller
 * refresh. Upgrades go through Up for coin purchases or SkillAd for rewarded videos; both pass a
 * level, cost and mark to the SDK's PropertyUpgrade, and on success NowUp raises the level.
 * UpLvInit then recomputes costs and stats, animates any changed numbers and pushes attack and HP
 * to PlayerControl and AppData. Button clicks are routed by GameObject name, so scene object names
 * must match the case labels.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainLayer : BaseLayer
{
    /// <summary>
    /// Assigned in Awake, so when more than one MainLayer wakes, the last one to do so is the
    /// instance other code reaches.
    /// </summary>
    public static MainLayer instance;

    #region 设置
    [Space(30), Header("设置的状态动画")]
    public Animation setAnim;
    [Header("设置的状态")]
    string setAnimName = "SetAnimHide";
    [Header("音效状态")]
    public List<GameObject> soundType;
    [Header("振动状态")]
    public List<GameObject> vibrationType;
    #endregion

    #region 升级功能
    [Space(20), Header("升级信息")]
    public UpInfo upInfo;
    /// <summary>
    /// The num fields below are written by UpLvInit from the current levels; needMoneyNum is
    /// instead set by Up or SkillAd just before an upgrade request and read again by NowUp when the
    /// SDK callback fires.
    /// </summary>
    int nowLvNum;
    int nowAtkNum;
    int addAtkNum;
    int nowHpNum;
    int addHpNum;
    int nowOffLineNum;
    int addOffLineNum;
    /// <summary>
    /// Shared across calls: if a second upgrade request sets this before an earlier PropertyUpgrade
    /// callback runs, NowUp deducts the newer amount.
    /// </summary>
    int needMoneyNum;
    /// <summary>
    /// 攻击力动画
    /// </summary>
    Sequence mAtkSequence;
    /// <summary>
    /// 血量动画
    /// </summary>
    Sequence mHpSequence;

    /// <summary>
    /// 离线金币动画
    /// </summary>
    Sequence mOffLineSequence;
    #endregion

    #region 角色，拖尾
    [Space(20), Header("角色，拖尾")]
    public HeroEffectInfo heroEffectInfo;
    #endregion

    #region 场景
    [Space(20), Header("场景")]
    public List<SceneItem> sceneItemList;

    [Header("是否正在播放解锁场景动画")]
    public bool unLockSceneIng = false;

    [Header("长屏适配的场景Scroll View")]
    public Transform scrollView;
    #endregion

    #region 升级信息跟购买按钮
    [Header("升级信息跟购买按钮")]
    public List<GameObject> upAndBuyInfo;
    #endregion

    #region 购买按钮的类型

    [Space(20), Header("购买按钮的类型")]
    public List<GameObject> buyType;


    public Action buyAct;

    [Header("购买的价格")]
    public Text buyNum;

    [Header("签到的第几天")]
    public Text signDay;


    [Header("看广告的进度")]
    public Text adRate;



    string tipText = "";

    #endregion

    #region 战斗力
    private int addLvNum = 1;

    [Header("攻击力")]
    public ResultAtkHPInfo atkInfo;

    [Header("血量")]
    public ResultAtkHPInfo hpInfo;

    [Header("选中角色icon")]
    public Image heroIcon;

    [Header("选中武器icon")]
    public Image weaponIcon;
    /// <summary>
    /// Index of the child to show in an atkHpobjList: 0 when the config value is at most 4 (icon
    /// row), 1 otherwise (the "x" count). Reused for the HP block and then the attack block in
    /// RefreshAtkHp.
    /// </summary>
    private int showAtkHpFour;
    private int hp;
    private int atk;
    #endregion


    #region BigSmall
    private Vector3 upIconStart = new Vector3(68.9f, 37.5f, 0);      //升级 三个线的开始

    /// <summary>
    /// Target scales for the brief pulse on a changed stat label: up to big over 0.1 s, then back
    /// to natural.
    /// </summary>
    Vector3 big = new Vector3(1f, 1f, 1f);
    Vector3 natural = new Vector3(0.83f, 0.83f, 0.83f);
    Vector3 longV3 = new Vector3(0, 0, 0);
    Vector2 longV2 = new Vector2(720, 480);
    #endregion

    #region 个人中心
    [Header("个人中心")]
    [SerializeField] private Image avatarImg;
    [SerializeField] private Text moneyText;
    [SerializeField] private Text cashLuckmoneyText;
    [SerializeField] private Text cashBalanceText;

    [SerializeField] Transform infoContainer;
    [SerializeField] private Transform upContainer;

    [SerializeField] private GameObject signBtn;

    #endregion

    #region 新加ui
    [SerializeField] Transform rightBtnTrans;
    [SerializeField] Transform redBtn;
    /// <summary>
    /// False until the first OnShow finishes its first-show block, so SDK init and splash hiding
    /// run once per instance.
    /// </summary>
    bool isShow = false;
    #endregion



    /// <summary>
    /// Registers for "OnUserDataChanged" here, before any OnShow, so data updates that arrive while
    /// the layer is hidden still refresh its widgets.
    /// </summary>
    private void Awake()
    {
        instance = this;
        MonoSingleton<Events.MessageManager>.instance.AddListener<string>("OnUserDataChanged", OnUserDataChanged);
    }

    /// <summary>
    /// Pulls fresh user and game data into AppData, then redraws the profile texts, the avatar and
    /// every item list, ending with the upgrade rows.
    /// </summary>
    public void OnUserDataChanged(string args)
    {
        AppData.instance.UpdateUserData();
        AppData.instance.UpdateGameData();

        moneyText.text = AppData.instance.userConfig.gameCoin.ToString();
        cashLuckmoneyText.text = AppData.instance.userConfig.cashLuckmoney;
        cashBalanceText.text = AppData.instance.userConfig.cashBalance + "元";
        // The avatar sprite loads asynchronously; a null result leaves the current sprite in
        // place.
        MonoSingleton<ResourceManager>.instance.LoadSprite(AppData.instance.userConfig.headAvatar, (sp) =>
        {
            if (sp != null)
            {
                avatarImg.sprite = sp;
            }
        });

        HeroItemInit();
        SceneItemInit();
        EffectItemInit();
        WeaponItemInit();
        UpLvInit();
    }
    /// <summary>
    /// Rebuilds the whole main screen. UpLvInit runs before AtkHpNum, so the maxbloodVolume and atk
    /// values AtkHpNum writes from the skin and weapon config are the ones left in AppData after
    /// this method.
    /// </summary>
    public override void OnShow(object obj)
    {
        // SDK init and the host's splash hiding run only on the first show of this instance.
        if (!isShow)
        {
            MonoSingleton<ZenroTroSDK>.instance.InitSDK();
            MonoSingleton<ZenroTroSDK>.instance.HideSplash();
        }

        // Set after the check so later shows skip the one-time SDK calls.
        isShow = true;

        RectTransform Top = transform.Find("Top") as RectTransform;
        // Pulls the top bar's upper edge down by the gap between the screen top and the safe area;
        // for example a 2400 px screen with safeArea.yMax 2300 gives offsetMax.y = -100.
        Top.offsetMax = new Vector2(0, -(Screen.height - Screen.safeArea.yMax));

        // Hides the level-up glow left over from a previous upgrade; NowUp turns it back on.
        upInfo.upAnim.gameObject.SetActive(false);

        // Clears the scene-unlock flag in case the layer was left while that animation was still
        // running.
        unLockSceneIng = false;
        MonoSingleton<UIManager>.instance.ShowRewardPlayer();
        UpLvInit();
        AtkHpNum();

        // Redraws the HP and attack icons and the hero and weapon icons for the current selection.
        RefreshAtkHp(AppData.instance.nowPlayerId, AppData.instance.weaponId);


        ShowHeroEffectList(0);
        base.OnShow(obj);


        // Resets the settings panel state so the next SetBtn press plays the show clip.
        setAnimName = "SetAnimHide";
        MonoSingleton<UIManager>.instance.HideDlg<TopLevelsDlg>();

        MonoSingleton<UIManager>.instance.ShowTopMoney();

        HeroItemInit();
        SceneItemInit();
        EffectItemInit();
        WeaponItemInit();

        //播放背景音乐

        MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.BGMMain, true);
        // The preview starts on the hero tab: preview type 0 with the current weapon, matching
        // ShowHeroEffectList(0) above.
        RewardPlayer.instance.Init(AppData.instance.nowPlayerId, true);
        RewardPlayer.instance.ShowType(0);
        RewardPlayer.instance.ShowWeapon(AppData.instance.weaponId);

        // Shows the upgrade rows rather than the buy button.
        ShowUpAndBuy(Enums.MainBtnType.up);

        if (UIPool.instance != null)
        {
            UIPool.instance.RestoreAll();
        }
        // Resets tryType to No only when a try type is set and useTryBool is true; otherwise the
        // try state carries over.
        if (AppData.instance.tryType != Enums.TryType.No && AppData.instance.useTryBool == true)
        {
            AppData.instance.tryType = Enums.TryType.No;
        }
        DatasInfo.instance.matchBool = false;
        DatasInfo.instance.winOrLoseBool = false;

        RefreshSkin();

        // Repeats the profile refresh also done in OnUserDataChanged, so the profile is current
        // even if no data message has arrived.
        MonoSingleton<ResourceManager>.instance.LoadSprite(AppData.instance.userConfig.headAvatar, (sp) =>
        {
            if (sp != null)
            {
                avatarImg.sprite = sp;
            }
        });
        moneyText.text = AppData.instance.userConfig.gameCoin.ToString();
        cashLuckmoneyText.text = AppData.instance.userConfig.cashLuckmoney;
        cashBalanceText.text = AppData.instance.userConfig.cashBalance + "元";

        // Hides the sign-in button when the SDK reports the login reward as hidden.
        signBtn.SetActive(!MonoSingleton<ZenroTroSDK>.instance.IsHideLoginReward());

        // teachingBool is only ever set to true here, never back to false.
        if (AppData.instance.teaching >= 6)
        {
            AppData.instance.teachingBool = true;
        }

        // With the excitation switch on, the right-hand button group sits lower to make room for
        // the red button; otherwise the red button is hidden and the group moves up.
        if (MonoSingleton<ZenroTroSDK>.instance.IsExcitationSwitch())
        {
            rightBtnTrans.localPosition = new Vector3(303.5f, -235.5f, 0f);
            redBtn.gameObject.SetActive(true);
        }
        else
        {
            redBtn.gameObject.SetActive(false);
            rightBtnTrans.localPosition = new Vector3(303.5f, -122.1f, 0f);
        }
    }


    void Start()
    {
        DatasInfo.instance.TimeInfo(false);
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Opens one SDK window per button name; names with no case do nothing, and unlike
    /// OnBtnListener no click sound is played.
    /// </summary>
    public void OnClick(Button btn)
    {
        // Dispatch is by Button.name, so renaming a button in the scene silently disconnects it.
        switch (btn.name)
        {
            case "AvatarRoot":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.PersonalDialog);
                break;
            case "RankBtn":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.RankDialog);
                break;
            case "InvateBtn":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.InviteDialog);
                break;
            case "RedRoot":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.WithDrawDialog);
                break;
            case "TaskBtn":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.TaskDialog);
                break;
            case "GetMoneyBtn":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.ReceiveCashDialog);
                break;
            case "TurntableBtn":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.TurntableDialog);

                break;
            case "BigGetBtn":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.WithdrawCashDialog);

                break;
            case "SignInBtn":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.SignInDialog);
                break;
        }
    }

    /// <summary>
    /// Main click handler: plays the UI click sound for every button, then dispatches by
    /// Button.name.
    /// </summary>
    public void OnBtnListener(Button btn)
    {
        MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.UIBtn, false);
        switch (btn.name)
        {
            #region 场景选择及设置


            // Starting a run shows the level dialog, hides this layer, shows the run dialog and
            // resets the player before play.
            case "StarBtn":
                MonoSingleton<UIManager>.instance.ShowDlg<TopLevelsDlg>();
                TopLevelsDlg.instance.Init(false);

                MonoSingleton<UIManager>.instance.HideLayer<MainLayer>();
                MonoSingleton<UIManager>.instance.ShowDlg<RunDlg>();

                PlayerControl.instance.Recovery();
                MonoSingleton<UIManager>.instance.firstBool = false;
                break;
            // SetType refreshes the sound and vibration icons before the panel animates; the clip
            // name then flips so presses alternate between show and hide.
            case "SetBtn":
                SetType();
                if (setAnimName == "SetAnimHide")
                {
                    setAnimName = "SetAnimShow";
                }
                else
                {
                    setAnimName = "SetAnimHide";
                }
                setAnim.Play(setAnimName);
                break;
            // One button toggles both effects and music: the effect flag flips, music pauses or
            // resumes to match, and isMusicOn is then copied from isEffectOn.
            case "SoundBtn":
                if (AppData.instance.isEffectOn)
                {
                    AppData.instance.isEffectOn = false;
                    MonoSingleton<SoundManager>.instance.PauseMusic();
                }
                else
                {
                    MonoSingleton<SoundManager>.instance.UnPauseMusic();
                    AppData.instance.isEffectOn = true;
                }
                AppData.instance.isMusicOn = AppData.instance.isEffectOn;
                SetType();
                break;
            case "VibrationBtn":
                // Only flips AppData.isVibration; SetType reads SoundManager.isVibrationOn, so the
                // icons follow that flag, not this one directly.
                if (AppData.instance.isVibration)
                {
                    AppData.instance.isVibration = false;
                }
                else
                {
                    AppData.instance.isVibration = true;
                }
                SetType();
                break;
            case "ExitGameBtn":
                Application.Quit();
                break;
            #endregion
            case "SignInBtn":
                MonoSingleton<ZenroTroSDK>.instance.OpenWindow(ZenroTroSDK.WindowType.SignInDialog);
                break;
            case "SkinBtn":
                MonoSingleton<UIManager>.instance.ShowDlg<SkinDlg>(new Dictionary<string, object>() { { "signIn", false } });

                break;
            case "HeroBtn":
                HeroBtn();
                break;
            case "EffectBtn":
                EffectBtn();
                break;
            case "WeaponBtn":
                WeaponBtn();
                break;
            #region 购买等
            // Runs whatever callback SetInfo or BuyAct last stored; with none stored the press
            // only plays the click sound.
            case "BuyBtn":
                if (buyAct != null)
                {
                    buyAct();
                }
                break;
            #endregion




            // The Add buttons pay with coins; the No buttons below go through a rewarded video via
            // SkillAd.
            case "AddAtkBtn":
                Up(Enums.UpType.atk);
                break;
            case "AddHPBtn":
                Up(Enums.UpType.hp);
                break;
            case "AddOffLineBtn":
                Up(Enums.UpType.offLine);
                break;

            case "AtkNo":
                SkillAd(Enums.UpType.atk);
                break;
            case "HpNo":
                SkillAd(Enums.UpType.hp);
                break;
            case "OffLineNo":
                SkillAd(Enums.UpType.offLine);
                break;
            case "RuleBtn":
                MonoSingleton<UIManager>.instance.ShowDlg<RuleDlg>();
                break;
        }
    }
    //点击角色固定按钮
    private void HeroBtn()
    {
        // Passing 99 to the lock-select method matches no index in a list shorter than 100, so it
        // clears every hero's lockSelect marker.
        RefreshAtkHp(AppData.instance.nowPlayerId, AppData.instance.weaponId);
        HeroItemLockSelect(99);
        RewardPlayer.instance.ShowWeapon(AppData.instance.weaponId);
        RewardPlayer.instance.ShowType(0);
        RewardPlayer.instance.Init(AppData.instance.nowPlayerId, true);
        ShowHeroEffectList(0);
        ShowUpAndBuy(Enums.MainBtnType.up);
    }
    //点击武器固定按钮
    private void WeaponBtn()
    {
        RefreshAtkHp(AppData.instance.nowPlayerId, AppData.instance.weaponId);
        // Same 99 trick clears every weapon marker before switching to tab 1.
        WeaponItemLockSelect(99);
        RewardPlayer.instance.Init(AppData.instance.nowPlayerId, true);
        RewardPlayer.instance.ShowWeapon(AppData.instance.weaponId);
        RewardPlayer.instance.ShowType(0);
        ShowHeroEffectList(1);
        ShowUpAndBuy(Enums.MainBtnType.up);
    }
    //点击拖尾固定按钮
    private void EffectBtn()
    {
        RefreshAtkHp(AppData.instance.nowPlayerId, AppData.instance.weaponId);
        // Clears every trail marker; the preview switches to type 1 with the current trail list
        // and is initialised with false instead of true.
        EffectItemLockSelect(99);
        RewardPlayer.instance.ShowWeapon(AppData.instance.weaponId);
        RewardPlayer.instance.ShowTrialList(AppData.instance.tailId);
        RewardPlayer.instance.ShowType(1);
        RewardPlayer.instance.Init(AppData.instance.nowPlayerId, false);
        ShowHeroEffectList(2);
        ShowUpAndBuy(Enums.MainBtnType.up);
    }
    private void SkillAd(Enums.UpType _upType)
    {
        // Starts at true but every valid case overwrites it; an unknown type throws before it is
        // read.
        var _limited = true;
        switch (_upType)
        {
            case Enums.UpType.atk:
                _limited = MonoSingleton<ZenroTroSDK>.instance.IsAttackUpgradeLimited();
                break;
            case Enums.UpType.hp:
                _limited = MonoSingleton<ZenroTroSDK>.instance.IsBloodUpgradeLimited();
                break;
            case Enums.UpType.offLine:
                _limited = MonoSingleton<ZenroTroSDK>.instance.IsOfflineUpgradeLimited();
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(_upType), _upType, null);
        }

        // When the SDK reports the day's limit for this stat, a toast is shown and no ad is
        // offered.
        if (_limited)
        {
            MonoSingleton<ZenroTroSDK>.instance.ShowToast("升级已经达到当日上限,明天再来哦！", 0);
            return;
        }
        // Each watched video lowers this stat's next upgrade cost by videoGameCoin.
        MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.VIDEO, ZenroTroSDK.AdPlace.AHO, (isSuccess) =>
        {
            // A failed or skipped ad changes nothing, not even the displayed counts.
            if (!isSuccess)
            {
                return;
            }

            // The ad count is raised before the cost is worked out, so the new video counts at
            // once; for example upAtkMoney 200, count 2 and videoGameCoin 60 give 200 - 120 = 80.
            switch (_upType)
            {
                case Enums.UpType.atk:
                    AppData.instance.upgradeAtkAdCount++;
                    needMoneyNum = upInfo.upAtkMoney - AppData.instance.upgradeAtkAdCount * AppData.instance.videoGameCoin;
                    break;
                case Enums.UpType.hp:
                    AppData.instance.upgradeHpAdCount++;
                    needMoneyNum = upInfo.upHpMoney - AppData.instance.upgradeHpAdCount * AppData.instance.videoGameCoin;
                    break;
                case Enums.UpType.offLine:
                    AppData.instance.upgradeOfflineAdCount++;
                    needMoneyNum = upInfo.upOffLineMoney - AppData.instance.upgradeOfflineAdCount * AppData.instance.videoGameCoin;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(_upType), _upType, null);
            }

            // Clamped at zero so enough videos make the upgrade free rather than giving a negative
            // cost.
            if (needMoneyNum < 0)
            {
                needMoneyNum = 0;
            }

            // Checks the coin balance in userConfig, not AppData.moneyNum, which UpLvInit uses to
            // pick the button variant.
            if (AppData.instance.userConfig.gameCoin >= needMoneyNum)
            { 
                var _lv = 0;
                // Mark values match those in Up: 2 for attack, 1 for HP, 3 for offline.
                var _mark = 2;
                switch (_upType)
                {
                    case Enums.UpType.atk:
                        _lv = AppData.instance.atkLv;
                        _mark = 2;
                        break;
                    case Enums.UpType.hp:
                        _lv = AppData.instance.hpLv;
                        _mark = 1;
                        break;
                    case Enums.UpType.offLine:
                        _lv = AppData.instance.offLineLv;
                        _mark = 3;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(_upType), _upType, null);
                }

                // Asks the SDK to apply level _lv + 1 at the reduced cost; the level only rises
                // locally when the SDK reports success.
                MonoSingleton<ZenroTroSDK>.instance.PropertyUpgrade(_lv + 1, needMoneyNum, _mark, isUpgradeSuccess =>
                {
                    if (isUpgradeSuccess)
                    {
                        // false tells NowUp not to subtract needMoneyNum from AppData.moneyNum on
                        // this ad path.
                        NowUp(_upType, false);
                    }
                    else
                    {
                        // On failure the rows are redrawn so the new ad count still shows in the
                        // button text.
                        UpLvInit();
                    }
                });
                
            }
            else
            {
                // Not enough coins even after the reduction: only the display refreshes, keeping
                // the extra ad count.
                UpLvInit();
            }
        });
    }
    /// <summary>
    /// 设置
    /// </summary>
    private void SetType()
    {
        // Index 0 of each list is the "on" icon and index 1 the "off" icon; both lists need at
        // least two entries.
        if (MonoSingleton<SoundManager>.instance.isEffectOn)
        {
            soundType[0].SetActive(true);
            soundType[1].SetActive(false);
        }
        else
        {
            soundType[0].SetActive(false);
            soundType[1].SetActive(true);
        }

        // Reads the SoundManager's own flags, so the icons show what SoundManager holds rather
        // than AppData.
        if (MonoSingleton<SoundManager>.instance.isVibrationOn)
        {
            vibrationType[0].SetActive(true);
            vibrationType[1].SetActive(false);
        }
        else
        {
            vibrationType[0].SetActive(false);
            vibrationType[1].SetActive(true);
        }
    }

    void Update()
    {

    }
    #region 角色，场景，拖尾
    /// <summary>
    /// 显示选择角色、场景、拖尾
    /// </summary>
    /// <param name="_id"></param>
    public void ShowHeroEffectList(int _id)
    {
        // Shows only the panel whose index equals _id; an _id beyond the list hides every panel.
        for (int i = 0; i < heroEffectInfo.heroEffectList.Count; i++)
        {
            if (i == _id)
            {
                heroEffectInfo.heroEffectList[i].SetActive(true);
            }
            else
            {
                heroEffectInfo.heroEffectList[i].SetActive(false);
            }
        }

        // btnBg1[0] marks the active tab and btnBg1[1] the inactive ones: 0 is hero, 1 is weapon,
        // and any other value highlights the trail tab.
        if (_id == 0)
        {
            heroEffectInfo.heroBtn.sprite = heroEffectInfo.btnBg1[0];
            heroEffectInfo.tailBtn.sprite = heroEffectInfo.btnBg1[1];
            heroEffectInfo.weaponBtn.sprite = heroEffectInfo.btnBg1[1];
        }
        else if (_id == 1)
        {
            heroEffectInfo.weaponBtn.sprite = heroEffectInfo.btnBg1[0];
            heroEffectInfo.heroBtn.sprite = heroEffectInfo.btnBg1[1];
            heroEffectInfo.tailBtn.sprite = heroEffectInfo.btnBg1[1];
        }
        else
        {
            heroEffectInfo.weaponBtn.sprite = heroEffectInfo.btnBg1[1];
            heroEffectInfo.heroBtn.sprite = heroEffectInfo.btnBg1[1];
            heroEffectInfo.tailBtn.sprite = heroEffectInfo.btnBg1[0];
        }
    }

    /// <summary>
    /// Re-initialises every hero item and hides each selection marker.
    /// </summary>
    public void HeroItemInit()
    {
        for (int i = 0; i < heroEffectInfo.heroItemList.Count; i++)
        {
            heroEffectInfo.heroItemList[i].Init();
            heroEffectInfo.heroItemList[i].lockSelect.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the selection marker only on the item at _index; an index outside the list clears them
    /// all.
    /// </summary>
    public void HeroItemLockSelect(int _index)
    {
        for (int i = 0; i < heroEffectInfo.heroItemList.Count; i++)
        {
            if (_index == i)
            {
                heroEffectInfo.heroItemList[i].lockSelect.SetActive(true);
            }
            else
            {
                heroEffectInfo.heroItemList[i].lockSelect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unlike HeroItemInit, this leaves each effect item's lockSelect marker untouched.
    /// </summary>
    public void EffectItemInit()
    {
        for (int i = 0; i < heroEffectInfo.effectItemList.Count; i++)
        {
            heroEffectInfo.effectItemList[i].Init();
        }
    }

    /// <summary>
    /// Same single-selection rule as HeroItemLockSelect, applied to the effect list.
    /// </summary>
    public void EffectItemLockSelect(int _index)
    {
        for (int i = 0; i < heroEffectInfo.effectItemList.Count; i++)
        {
            if (_index == i)
            {
                heroEffectInfo.effectItemList[i].lockSelect.SetActive(true);
            }
            else
            {
                heroEffectInfo.effectItemList[i].lockSelect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Re-initialises every weapon item and, like EffectItemInit, leaves the markers as they are.
    /// </summary>
    public void WeaponItemInit()
    {
        foreach (var item in heroEffectInfo.weaponItemList)
        {
            item.Init();
        }
    }

    /// <summary>
    /// Same single-selection rule, written as a direct boolean.
    /// </summary>
    public void WeaponItemLockSelect(int _index)
    {
        for (int i = 0; i < heroEffectInfo.weaponItemList.Count; i++)
        {
            heroEffectInfo.weaponItemList[i].lockSelect.SetActive(_index == i);
        }
    }

    #endregion

    #region 升级信息
    /// <summary>
    /// Coin path for one stat: works out the cost net of watched ads, checks the daily limit, then
    /// asks the SDK to apply the upgrade.
    /// </summary>
    public void Up(Enums.UpType _upType)
    {
        // Both are assigned in every case that does not throw, so the compiler accepts the later
        // reads.
        int _lv, _mark;
        var _limited = true;
        switch (_upType)
        {
            case Enums.UpType.atk:
                needMoneyNum = upInfo.upAtkMoney - AppData.instance.upgradeAtkAdCount * AppData.instance.videoGameCoin;

                _lv = AppData.instance.atkLv;
                _mark = 2;
                _limited = MonoSingleton<ZenroTroSDK>.instance.IsAttackUpgradeLimited();
                break;
            case Enums.UpType.hp:
                needMoneyNum = upInfo.upHpMoney - AppData.instance.upgradeHpAdCount * AppData.instance.videoGameCoin;

                _lv = AppData.instance.hpLv;
                _mark = 1;
                _limited = MonoSingleton<ZenroTroSDK>.instance.IsBloodUpgradeLimited();
                break;
            case Enums.UpType.offLine:
                needMoneyNum = upInfo.upOffLineMoney - AppData.instance.upgradeOfflineAdCount * AppData.instance.videoGameCoin;

                _lv = AppData.instance.offLineLv;
                _mark = 3;
                _limited = MonoSingleton<ZenroTroSDK>.instance.IsOfflineUpgradeLimited();
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(_upType), _upType, null);
        }

        // The limit check comes after the cost is stored in needMoneyNum, so a blocked attempt
        // still leaves that field updated.
        if (_limited)
        {
            MonoSingleton<ZenroTroSDK>.instance.ShowToast("升级已经达到当日上限,明天再来哦！", 0);
            return;
        }

        // Same clamp as the ad path: enough videos bring the cost to 0.
        if (needMoneyNum < 0)
        {
            needMoneyNum = 0;
        }

        // With too few coins the request is skipped and the rows redraw; no NoMoney tip is shown
        // here.
        if (AppData.instance.userConfig.gameCoin >= needMoneyNum)
        {
            // _lv + 1 is the level being bought; the SDK decides success and the local level
            // changes only in the callback.
            MonoSingleton<ZenroTroSDK>.instance.PropertyUpgrade(_lv + 1, needMoneyNum, _mark, isSuccess =>
            {
                if (isSuccess)
                {
                    // Default _money = true, so NowUp subtracts needMoneyNum from
                    // AppData.moneyNum.
                    NowUp(_upType);
                }
            });
        }
        else
        {
            // Redraws the rows so the button variant and cost match the current balance.
            UpLvInit();
        }
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="_upType"></param>
    private void NowUp(Enums.UpType _upType, bool _money = true)
    {
        // Plays the level-up sound, glow and player preview animation before changing any data.
        MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.LV_up, false);
        upInfo.upAnim.gameObject.SetActive(true);
        upInfo.upAnim.Play("MainGuang");
        RewardPlayer.instance.upEff.Play();
        RewardPlayer.instance.PlayAnim();
        // The glow object is hidden again once the "MainGuang" clip ends, via the UIManager
        // coroutine.
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(upInfo.upAnim, "MainGuang", () =>
        {
            upInfo.upAnim.gameObject.SetActive(false);
        }));
        // Raises the stat's level and resets its ad count, so discounts from videos apply to one
        // upgrade only.
        switch (_upType)
        {
            case Enums.UpType.atk:
                AppData.instance.atkLv++;
                AppData.instance.upgradeAtkAdCount = 0;
                break;
            case Enums.UpType.hp:
                AppData.instance.hpLv++;
                AppData.instance.upgradeHpAdCount = 0;
                break;
            case Enums.UpType.offLine:
                AppData.instance.offLineLv++;
                AppData.instance.upgradeOfflineAdCount = 0;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(_upType), _upType, null);
        }

        // needMoneyNum is the value stored by the Up or SkillAd call that led here.
        if (_money)
        {
            AppData.instance.moneyNum -= needMoneyNum;
        }

        // Clamps the balance at zero so an over-large deduction does not leave it negative.
        if (AppData.instance.moneyNum <= 0)
        {
            AppData.instance.moneyNum = 0;
        }

        // Recomputes costs and stats from the new level; since the level changed, the changed
        // number animates.
        UpLvInit();
    }
    /// <summary>
    /// Recomputes costs, button states and stat values from the current levels, animates any stat
    /// whose level changed since the last call, and pushes attack and HP to PlayerControl and
    /// AppData.
    /// </summary>
    public void UpLvInit()
    {
        // Cost grows linearly with level: 100 * (1 + basicUp * lv), cast to int. For basicUp 0.5
        // and level 2 that is 200.
        upInfo.upAtkMoney = (int)(100f * (1 + DatasInfo.instance.basicUp * AppData.instance.atkLv));
        upInfo.upHpMoney = (int)(100f * (1 + DatasInfo.instance.basicUp * AppData.instance.hpLv));
        upInfo.upOffLineMoney = (int)(100f * (1 + DatasInfo.instance.basicUp * AppData.instance.offLineLv));

        // The displayed and checked cost is the base cost minus videoGameCoin per watched ad; 0 or
        // less shows the text "升级" in place of a number.
        var _atkMoney = upInfo.upAtkMoney - AppData.instance.upgradeAtkAdCount * AppData.instance.videoGameCoin;
        var _hpMoney = upInfo.upHpMoney - AppData.instance.upgradeHpAdCount * AppData.instance.videoGameCoin;
        var _offLineMoney = upInfo.upOffLineMoney - AppData.instance.upgradeOfflineAdCount * AppData.instance.videoGameCoin;
        upInfo.upAtkMoneyText.text = _atkMoney <= 0 ? "升级" : _atkMoney.ToString();
        upInfo.upHpMoneyText.text = _hpMoney <= 0 ? "升级" : _hpMoney.ToString();
        upInfo.upOffLineMoneyText.text = _offLineMoney <= 0 ? "升级" : _offLineMoney.ToString();
        // Variant 1 (the ad button with progress) is chosen when the reduced cost is at least
        // AppData.moneyNum, otherwise variant 0; equality counts as unaffordable.
        ShowUpBtnType(Enums.UpType.atk, (_atkMoney) >= AppData.instance.moneyNum ? 1 : 0);
        ShowUpBtnType(Enums.UpType.hp, (_hpMoney) >= AppData.instance.moneyNum ? 1 : 0);
        ShowUpBtnType(Enums.UpType.offLine, (_offLineMoney) >= AppData.instance.moneyNum ? 1 : 0);

        // Current stat is basic * (1 + step * lv) and the gain is the next level's value minus it;
        // for basicAtk 10, step 0.1 and level 3 this gives 13 now and +1 next.
        nowAtkNum = (int)(DatasInfo.instance.basicAtk * (1 + DatasInfo.instance.addAtkNum * AppData.instance.atkLv));
        addAtkNum = (int)(DatasInfo.instance.basicAtk * (1 + DatasInfo.instance.addAtkNum * (AppData.instance.atkLv + 1)) - nowAtkNum);

        nowHpNum = (int)(DatasInfo.instance.basicHp * (1 + DatasInfo.instance.addHpNum * AppData.instance.hpLv));
        addHpNum = (int)(DatasInfo.instance.basicHp * (1 + DatasInfo.instance.addHpNum * (AppData.instance.hpLv + 1)) - nowHpNum);

        nowOffLineNum = (int)(DatasInfo.instance.basicOffLine * (1 + DatasInfo.instance.addOffLineNum * AppData.instance.offLineLv));
        addOffLineNum = (int)(DatasInfo.instance.basicOffLine * (1 + DatasInfo.instance.addOffLineNum * (AppData.instance.offLineLv + 1)) - nowOffLineNum);

        #region 数值的动画
        // upInfo._atkLv caches the level from the last call; only a change triggers the pulse and
        // count-up, so plain refreshes stay still.
        if (upInfo._atkLv != AppData.instance.atkLv)
        {
            upInfo.nowAtk.transform.DOScale(big, 0.1f).OnComplete(() =>
            {
                upInfo.nowAtk.transform.DOScale(natural, 0.1f);
            });
            mAtkSequence = DOTween.Sequence();
            mAtkSequence.SetAutoKill(true);
            // Counts the label from the previous value (now minus gain) up to the new one over
            // 0.15 s, flooring each frame so only whole numbers show.
            mAtkSequence.Append(DOTween.To(
                value =>
                {
                    double num = Math.Floor(value);
                    upInfo.nowAtk.text=num + "";
                },
                nowAtkNum - addAtkNum, nowAtkNum, 0.15f));
            mAtkSequence.OnComplete(() =>
            {

            });
        }
        if (upInfo._hpLv != AppData.instance.hpLv)
        {
            upInfo.nowHp.transform.DOScale(big, 0.1f).OnComplete(() =>
            {
                upInfo.nowHp.transform.DOScale(natural, 0.1f);
            });
            mHpSequence = DOTween.Sequence();
            mHpSequence.SetAutoKill(true);
            mHpSequence.Append(DOTween.To(
                value =>
                {
                    double num = Math.Floor(value);
                    upInfo.nowHp.text = num + "";
                },
                nowHpNum - addHpNum, nowHpNum, 0.15f));
            mHpSequence.OnComplete(() =>
            {
            });
        }
        if (upInfo._offLineLv != AppData.instance.offLineLv)
        {
            upInfo.nowOffLine.transform.DOScale(big, 0.1f).OnComplete(() =>
            {
                upInfo.nowOffLine.transform.DOScale(natural, 0.1f);
            });
            mOffLineSequence = DOTween.Sequence();
            mOffLineSequence.SetAutoKill(true);
            mOffLineSequence.Append(DOTween.To(
                value =>
                {
                    double num = Math.Floor(value);
                    upInfo.nowOffLine.text = "+" + num;
                },
                nowOffLineNum - addOffLineNum, nowOffLineNum, 0.15f));
            mOffLineSequence.OnComplete(() =>
            {
               
            });
        }
        #endregion

        // Set straight away as well; while the tween runs its updates overwrite this text and end
        // on the same value.
        upInfo.nowAtk.text = nowAtkNum + "";
        upInfo.addAtk.text = "+" + addAtkNum;

        upInfo.nowHp.text = nowHpNum + "";
        upInfo.addHp.text = "+" + addHpNum;

        upInfo.nowOffLine.text = "+" + nowOffLineNum;

        #region 攻击血量数值
        // HP and attack go to both AppData and PlayerControl; PlayerControl.instance must exist
        // here, as there is no null check unlike in AtkHpNum.
        AppData.instance.maxbloodVolume = nowHpNum;
        PlayerControl.instance.bloodVolume = nowHpNum;
        PlayerControl.instance.attackNum = nowAtkNum;
        AppData.instance.atk = nowAtkNum;
        #endregion

        // Caches the levels last; moving this above the animation checks would stop every count-up
        // from running.
        upInfo._atkLv = AppData.instance.atkLv;
        upInfo._hpLv = AppData.instance.hpLv;
        upInfo._offLineLv = AppData.instance.offLineLv;
    }
    /// <summary>
    /// 初始化，场景
    /// </summary>
    private void SceneItemInit()
    {
        // Re-initialises each scene item so its locked or unlocked state follows current data.
        foreach (var item in sceneItemList)
        {
            item.Init();
        }
    }
    #endregion

    /// <summary>
    /// Starts as None so the first ShowUpAndBuy call always runs its switch and animation.
    /// </summary>
    private Enums.MainBtnType lastMainBtnType = Enums.MainBtnType.None;

    /// <summary>
    /// 更新购买按钮的显示和提示
    /// </summary>
    /// <param name="_index"></param>
    public void ShowUpAndBuy(Enums.MainBtnType _index)
    {
        // Repeat calls with the same type do nothing, so the scale-in and slide do not restart on
        // every refresh.
        if (_index != lastMainBtnType)
        {
            for (int i = 0; i < upAndBuyInfo.Count; i++)
            {
                // The enum's integer value picks the child in upAndBuyInfo, so the list order must
                // follow Enums.MainBtnType.
                upAndBuyInfo[i].SetActive(((int)_index == i) ? true : false);
            }
            if (_index == Enums.MainBtnType.up)
            {
                // Upgrade rows scale in from zero; DOKill first stops any running tween on the
                // container so tweens don't fight.
                upContainer.localScale = Vector3.zero;
                upContainer.DOKill();
                upContainer.DOScale(Vector3.one, .3f);

                // With the upgrade rows shown, the info block slides to y 150; other types move it
                // to y 240.
                infoContainer.DOKill();
                infoContainer.DOLocalMove(new Vector3(0, 150, 0), .3f);
            }
            else
            {
                infoContainer.DOKill();
                infoContainer.DOLocalMove(new Vector3(0, 240, 0), .3f);
            }
        }
        // Recorded even when nothing changed, which keeps the guard above correct.
        lastMainBtnType = _index;
    }

    /// <summary>
    /// 刷新购买界面文字
    /// </summary>
    /// <param name="btnType"></param>
    /// <param name="btnText"></param>
    public void RefreshBuyBtnInfo(Enums.BuyBtnType btnType, string btnText)
    {
        // Writes the text into the label for the given buy type only; labels for the other types
        // keep their old text.
        switch (btnType)
        {
            case Enums.BuyBtnType.signIn:
                signDay.text = btnText;
                break;
            case Enums.BuyBtnType.ad:
                adRate.text = btnText;
                break;
            case Enums.BuyBtnType.buy:
                buyNum.text = btnText;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(btnType), btnType, null);
        }
    }
    /// <summary>
    /// Stores the callback BuyBtn will run, shows the child of buyType matching the enum value,
    /// sets its text and switches to the buy view.
    /// </summary>
    public void SetBuyInfo(Action callback,Enums.BuyBtnType btnType,string btnText)
    {
        // Overwrites any earlier callback; only one buy action is pending at a time.
        buyAct = callback;
        for (int i = 0; i < buyType.Count; i++)
        {
            // Same enum-to-index rule as ShowUpAndBuy: the buyType order must follow
            // Enums.BuyBtnType.
            buyType[i].SetActive(i == (int)btnType);
        }
        RefreshBuyBtnInfo(btnType, btnText);
        // Switching to buy hides the upgrade rows; HeroBtn, WeaponBtn, EffectBtn and OnShow switch
        // back.
        ShowUpAndBuy(Enums.MainBtnType.buy);
    }

    /// <summary>
    /// Older form of SetBuyInfo that takes a number and day text separately; the ad type sets no
    /// text.
    /// </summary>
    public void BuyAct(Action _act, Enums.BuyBtnType _buyBtnType, int _buyNum = 0, string _signDay = "")
    {
        buyAct = _act;
        for (int i = 0; i < buyType.Count; i++)
        {
            buyType[i].SetActive(i == (int)_buyBtnType);
        }
        // An enum value outside the three cases throws after the callback and visible child are
        // already set.
        switch (_buyBtnType)
        {
            case Enums.BuyBtnType.signIn:
                signDay.text = _signDay;
                break;
            case Enums.BuyBtnType.buy:
                buyNum.text = _buyNum.ToString();
                break;
            case Enums.BuyBtnType.ad:
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(_buyBtnType), _buyBtnType, null);
        }
        ShowUpAndBuy(Enums.MainBtnType.buy);
    }

    /// <summary>
    /// Shows only the buy variant at index; an out-of-range index hides them all.
    /// </summary>
    public void ShowBuyType(int index)
    {
        for (int i = 0; i < buyType.Count; i++)
        {
            buyType[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// _showId picks which variant of the stat's upgrade button is visible; variant 1 also gets its
    /// Rate text filled.
    /// </summary>
    private void ShowUpBtnType(Enums.UpType _upType, int _showId)
    {
        switch (_upType)
        {
            case Enums.UpType.atk:
                for (int i = 0; i < upInfo.upAtkBtnList.Count; i++)
                {
                    upInfo.upAtkBtnList[i].SetActive(_showId == i);
                    // Only the visible variant 1 has a child named "Rate"; looking it up on
                    // another variant would find nothing.
                    if (_showId == 1 && _showId == i)
                    {
                        Text rateText = upInfo.upAtkBtnList[i].transform.Find("Rate").GetComponent<Text>();
                        // Videos needed for a free upgrade = ceil(cost / videoGameCoin); for cost
                        // 200 and 60 per video that is 4, shown as "count/4" with the count
                        // coloured.
                        var number = Mathf.CeilToInt(1f * upInfo.upAtkMoney / AppData.instance.videoGameCoin);
                        rateText.text = string.Format("<color=#E48930>{0}</color>/{1}", AppData.instance.upgradeAtkAdCount,
                            number);
                    }
                }
                break;
            case Enums.UpType.hp:
                for (int i = 0; i < upInfo.upHpBtnList.Count; i++)
                {
                    upInfo.upHpBtnList[i].SetActive(_showId == i);
                    if (_showId == 1 && _showId == i)
                    {
                        Text rateText = upInfo.upHpBtnList[i].transform.Find("Rate").GetComponent<Text>();
                        var number = Mathf.CeilToInt(1f * upInfo.upHpMoney / AppData.instance.videoGameCoin);
                        rateText.text = string.Format("<color=#E48930>{0}</color>/{1}", AppData.instance.upgradeHpAdCount,
                            number);
                    }
                }
                break;
            case Enums.UpType.offLine:
                for (int i = 0; i < upInfo.upOffLineBtnList.Count; i++)
                {
                    upInfo.upOffLineBtnList[i].SetActive(_showId == i);
                    if (_showId == 1 && _showId == i)
                    {
                        Text rateText = upInfo.upOffLineBtnList[i].transform.Find("Rate").GetComponent<Text>();
                        var number = Mathf.CeilToInt(1f * upInfo.upOffLineMoney / AppData.instance.videoGameCoin);
                        rateText.text = string.Format("<color=#E48930>{0}</color>/{1}", AppData.instance.upgradeOfflineAdCount,
                            number);
                    }
                }
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(_upType), _upType, null);
        }
    }

    /// <summary>
    /// Any language other than Chinese gets the English text.
    /// </summary>
    public void NoMoney()
    {

        // tipText is kept in a field and passed to TipDlg under the "_text" key.
        if (AppData.instance.languageType == Enums.LanguageType.Chinese)
        {
            tipText = "游戏币不足!";
        }
        else
        {
            tipText = "currency shortage!";
        }
        MonoSingleton<UIManager>.instance.ShowDlg<TipDlg>(new Dictionary<string, object>() { { "_text", tipText } });
    }

    #region 战力计算数值

    /// <summary>
    /// Draws HP from the hero's skin config and attack from the weapon's config: values up to 4
    /// show that many icons, larger values show an "x" count, then the hero and weapon icons
    /// update.
    /// </summary>
    public void RefreshAtkHp(int _heroId, int _weaponId)
    {
        SkinConfig _skin = MonoSingleton<ConfigManager>.instance.SkinConfig;
        WeaponConfig _weapon = MonoSingleton<ConfigManager>.instance.weaponConfig;

        #region 小于四（+1这里）

        // For hp 3, icons 0 to 2 are turned on and the rest off; a value of 0 or less turns every
        // icon off.
        if (_skin.GetInfo(_heroId).hp <= 4)
        {
            showAtkHpFour = 0;
            for (int i = 0; i < hpInfo.atkHpFourList.Count; i++)
            {
                // The icon list needs no fixed length: indices past hp - 1 are turned off and
                // missing ones are never touched.
                if (i <= _skin.GetInfo(_heroId).hp - 1)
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
            // Above 4 the icon row is left as it was and child 1 (the "x" text) is shown in place
            // of it.
            showAtkHpFour = 1;
        }

        // The count text is always written, even when the icon row is the visible child.
        hpInfo.atkHpMoreText.text = "x" + _skin.GetInfo(_heroId).hp;

        #endregion


        #region 超过四

        // Shows the child at index showAtkHpFour, either the icon row or the count.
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

        #endregion


        #region 小于四（+1这里）
        // Same rule as the HP block, reusing showAtkHpFour for the weapon's attack value.
        if (_weapon.GetInfo(_weaponId).atk <= 4)
        {
            showAtkHpFour = 0;
            for (int i = 0; i < atkInfo.atkHpFourList.Count; i++)
            {
                if (i <= _weapon.GetInfo(_weaponId).atk - 1)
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

        atkInfo.atkHpMoreText.text = "x" + _weapon.GetInfo(_weaponId).atk;

        #endregion


        #region 超过四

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

        #endregion


        // _heroId and _weaponId index the UIManager sprite lists directly, so they must be valid
        // indices there.
        heroIcon.sprite = MonoSingleton<UIManager>.instance.heroList[_heroId];
        weaponIcon.sprite = MonoSingleton<UIManager>.instance.weaponIcon[_weaponId];

    }
    /// <summary>
    /// Sets HP and attack from the current skin and weapon config, overwriting the values UpLvInit
    /// stored in AppData, then redraws the icons.
    /// </summary>
    public void AtkHpNum()
    {
        SkinConfig _skin = MonoSingleton<ConfigManager>.instance.SkinConfig;
        // Kept in fields as well as AppData so PlayerControl can get the same values below.
        hp = _skin.GetInfo(AppData.instance.nowPlayerId).hp;
        AppData.instance.maxbloodVolume = hp;
        WeaponConfig _weapon = MonoSingleton<ConfigManager>.instance.weaponConfig;

        atk = _weapon.GetInfo(AppData.instance.weaponId).atk;
        AppData.instance.atk = atk;
        RefreshAtkHp(AppData.instance.nowPlayerId, AppData.instance.weaponId);

        // PlayerControl may not exist yet when the layer opens, so its stats are set only when it
        // does.
        if (PlayerControl.instance != null)
        {
            PlayerControl.instance.bloodVolume = hp;
            PlayerControl.instance.attackNum = atk;

        }
    }
    #endregion
    public void RefreshSkin()
    { 
        
       
    }
}
