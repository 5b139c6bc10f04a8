/*
 * End-of-level result dialog. OnShow works out the shown level from saved progress, lays out the
 * retry, next and close buttons from the win state, and requests an interstitial. It also asks the
 * SDK for the level reward and fills the reward area only when the reply arrives. While the dialog
 * is shown it listens for "StartBreakThroughGame", which like Retry and Next starts a new run;
 * Close returns to the main layer.
 */
using Datas;
using UnityEngine;
using UnityEngine.UI;
using Enums;
using System.Collections.Generic;
using Events;

public class LevelResultDlg : BaseDlg
{
    [SerializeField] private GameObject hongBaoContainer;
    [SerializeField] private GameObject moneyContainer;
    [SerializeField] private GameObject getBtn;
    [SerializeField] private GameObject closedBtn;
    [SerializeField] private GameObject nextBtn;
    [SerializeField] private GameObject againBtn;
    [SerializeField] private Text levelText;
    [SerializeField] private Text hongBaoText;
    [SerializeField] private Text moneyText;
    [SerializeField] private Text rewardText;
    [SerializeField] private Image rewardImage;
    [SerializeField] private List<Sprite> rewardSps;
    /// <summary>
    /// Reply from QueryResult for this showing. It is null until the reply arrives, and OnClick
    /// then skips the claim call.
    /// </summary>
    private GameReward gameReward;
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        int sceneIndex = ScenesInfo.instance.scenesId;
        // The shown level is the one after the saved count: 9 levels done in the current scene
        // gives 10.
        int level = AppData.instance.scenesLevelOK[sceneIndex] + 1;
        // Teaching step 4 is treated as the tutorial run and reports scene 0, level 1.
        if (AppData.instance.teaching == 4) {
            level = 1;
            sceneIndex = 0;
        }

        level = Mathf.Min(60, level);
        // True when the shown level equals the scene's level total, for example 10 of 10, which
        // hides the Next button below.
        bool maxLevel = level == AppData.instance.scenesLevelAll[sceneIndex];
        AppData.instance.tryType = TryType.No;
        RunDlg.instance.runCountDown.PlayAnim("Idle");
        MonoSingleton<UIManager>.instance.HideDlg<TopLevelsDlg>();
        RunDlg.instance.comboObj.SetActive(false);

        gameReward = null;
        levelText.text = $"LV.{level}";
        rewardText.text = "恭喜通过关卡";
        // A run counts as won only if it was already marked won and the player did not die.
        PlayerControl.instance.gameResult = PlayerControl.instance.dieBool == false && PlayerControl.instance.gameResult;
        // Lost: Retry and Close side by side. Won with levels left: Next and Close side by side.
        // Won on the last level or in the tutorial: Close alone, centered at x 0.
        if (!PlayerControl.instance.gameResult) {
            againBtn.SetActive(true);
            nextBtn.SetActive(false);
            closedBtn.transform.localPosition = new Vector3(-140,-534);

        } else {
            againBtn.SetActive(false);
            if (maxLevel || AppData.instance.teaching == 4) {
                closedBtn.transform.localPosition = new Vector3(0, -534);
                nextBtn.SetActive(false);
            } else {
                closedBtn.transform.localPosition = new Vector3(-140, -534);
                nextBtn.SetActive(true);

            }
        }

        getBtn.SetActive(true);
        hongBaoContainer.SetActive(false);
        moneyContainer.SetActive(false);
        MonoSingleton<ZenroTroSDK>.instance.HideBanner();
        MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.INTERSTITIAL, ZenroTroSDK.AdPlace.BreakThrough);
        if(AppData.instance.teaching==4){
            levelText.text = "新手教学";
        }else if(level>=60){
            levelText.text = "通关";
        }
        // Reward text and icon stay hidden until QueryResult replies, and never appear if no reply
        // comes.
        rewardText.gameObject.SetActive(false);
        rewardImage.gameObject.SetActive(false);
        // Arguments are the 1-based scene number, the level and -1. The SDK keeps one pending
        // result callback, so a newer query replaces this one.
        MonoSingleton<ZenroTroSDK>.instance.QueryResult(ZenroTroSDK.AdPlace.BreakThrough, sceneIndex + 1, level, -1, (GameReward reward) =>
        {
            gameReward = reward;
            bool isHongBao = false;
            // Only "gameCoin" and "cash" entries change the display, and when several of one type
            // arrive, the last one sets the text.
            foreach (GameReward.RewardInfo rewardInfo in gameReward.rewardDtoList) {
                switch (rewardInfo.rewardType) {
                    case "gameCoin":
                        moneyContainer.SetActive(true);
                        moneyText.text = "+" + rewardInfo.num;
                        break;
                    case "cash":
                        isHongBao = true;
                        hongBaoContainer.SetActive(true);
                        hongBaoText.text = "现金 " + rewardInfo.num;
                        break;
                }
            }
            rewardText.text = isHongBao? "恭喜获得红包": "恭喜获得奖励";
            // Find returns null when no sprite in rewardSps has the expected name.
            rewardImage.sprite = rewardSps.Find((Sprite tmpSp) => {
                if(isHongBao){
                    return tmpSp.name == "btn_hongbao";
                }else{
                    return tmpSp.name == "daxiangqian";
                }
            });
            rewardText.gameObject.SetActive(true);
            rewardImage.gameObject.SetActive(true);
            rewardImage.SetNativeSize();
        });

        // Added on every OnShow and removed in OnHide, so the handler is registered only while the
        // dialog is open.
        MonoSingleton<MessageManager>.instance.AddListener<int>("StartBreakThroughGame", OnStartBreakThroughGame);
    }

    public override void OnHide()
    {
        base.OnHide();
        MonoSingleton<MessageManager>.instance.RemoveListener<int>("StartBreakThroughGame", OnStartBreakThroughGame);
    }

    /// <summary>
    /// mapIndex is 1-based; it is shifted back to 0-based here. lv_Id is 1 plus the completed
    /// levels up to and including this map; once the map is fully done, it is the id of the map's
    /// last level. For example, with completed counts 10 and 3, map 2 gives 1+10+3=14.
    /// </summary>
    public void OnStartBreakThroughGame(int mapIndex)
    {
        mapIndex--;
        AppData.instance.lv_Id = 1;
        ScenesInfo.instance.themeIndex = mapIndex;
        for (int i = 0; i < mapIndex; i++) {
            AppData.instance.lv_Id += AppData.instance.scenesLevelOK[i];
        }

        AppData.instance.lv_Id += AppData.instance.scenesLevelOK[mapIndex];
        // For a finished map with 10 of 10 done, map 1 gives 1+10 and then adds 10-10-1, so lv_Id
        // is 10.
        if (AppData.instance.scenesLevelOK[mapIndex] >= AppData.instance.scenesLevelAll[mapIndex]) {
            AppData.instance.lv_Id += AppData.instance.scenesLevelAll[mapIndex] - AppData.instance.scenesLevelOK[mapIndex] - 1;
        }

        ScenesInfo.instance.isResetData = false;
        ScenesInfo.instance.killNum = 0;
        ScenesInfo.instance.totaldamage = 0;

        MonoSingleton<UIManager>.instance.ShowDlg<TopLevelsDlg>();
        TopLevelsDlg.instance.Init(true);
        MonoSingleton<UIManager>.instance.HideLayer<MainLayer>();

        MonoSingleton<UIManager>.instance.ShowDlg<RunDlg>();
        RunDlg.instance.RefreshNowLv();
        MonoSingleton<UIManager>.instance.firstBool = false;

        PlayerControl.instance.Init();
        RunDlg.instance.Init();
        PlayerControl.instance.otherHp = 0;
        PlayerControl.instance.otherHpMax = 0;
        PlayerControl.instance.DAMAGE_REDUCESlider.gameObject.SetActive(false);
        RunDlg.instance.lvMoneyNum = 0;
        // The run starts only when the camera move reaches its end state; Recovery below runs
        // right away, before that callback.
        PlayerControl.instance.mCameraMove(() => {
            PlayerControl.instance.uiPlayerCamera.SetActive(false);
            RunDlg.instance.preventBtnBool = false;
            RunDlg.instance.runCountDown.goTimeBool = true;
            RunDlg.instance.StartGame();
        }, CameraState.End);
        PlayerControl.instance.Recovery();

        MonoSingleton<UIManager>.instance.HideDlg<LevelResultDlg>();
    }

    public void OnClick(GameObject btn)
    {
        // Retry and Next both restart from the current scene. scenesId is 0-based, so 1 is added
        // to match the 1-based argument, and the level played comes from saved progress.
        if (btn == againBtn || btn == nextBtn) {
            OnStartBreakThroughGame(ScenesInfo.instance.scenesId + 1);
        } else if (btn == closedBtn) {
            BackMain();
        } else if (btn == getBtn) {
            // Hidden at once so a second tap cannot send another claim. The player object is
            // restored whether or not the claim succeeds.
            getBtn.SetActive(false);
            if (gameReward != null) {
                MonoSingleton<ZenroTroSDK>.instance.ReceiveReward(ZenroTroSDK.AdPlace.BreakThrough, gameReward.flowId, (bool isSuccess) => {

                    PlayerControl.instance.ShowPlayerObj();


                });
            } else {
                PlayerControl.instance.ShowPlayerObj();
            }
        }
    }

    private void BackMain()
    {
        AiBulletPool.instance.RestoreAll();
        AppData.instance.firstMain = false;
        if (TopLevelsDlg.instance != null) {
            // The level info panel sits at y -122 on long screens and -140 otherwise.
            TopLevelsDlg.instance.lvInfo.localPosition = new Vector3(0, MonoSingleton<App>.instance.longScreen ? -122 : -140, 0);
        }
        
        MonoSingleton<UIManager>.instance.HideDlg<LevelResultDlg>();
        PlayerControl.instance.Init();
        PlayerControl.instance.Recovery();
        MonoSingleton<UIManager>.instance.HideDlg<RunDlg>();
        MonoSingleton<UIManager>.instance.ShowLayer<MainLayer>();
    }

}
