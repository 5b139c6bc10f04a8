/*
 * Shows the end-of-race result. OnShow reads the race's money and time from the running RunDlg,
 * picks the win or loss icon and text, and credits the money to AppData. It then shows an
 * interstitial ad and asks the SDK for the server reward, whose callback fills the coin and cash
 * panels. The double-reward button claims that reward by its flowId, so it does nothing until the
 * query has answered. Closing plays the exit animation and only then resets the player and returns
 * to the main layer.
 */
using Datas;
using Enums;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;


public class MatchResultDlg : BaseDlg
{
    #region 声明

    [Header("输赢图标")]
    public Image icon;
    /// <summary>
    /// Index 0 is the win icon and index 1 the loss icon; OnShow sets index to match the result.
    /// </summary>
    public List<Sprite> iconList;

    [Header("耗时")]
    public Text allAime;

    [Header("游戏中获得的钱")]
    public Text moneyText;
    /// <summary>
    /// Race money rounded up to a whole number; OnShow also adds it to the saved total in AppData.
    /// </summary>
    float moneyNum;


    [Header("红包的钱")]
    public Text hongBaoMoneyText;

    [Header("成功失败文字")]
    public Text stateText;

    int index;

    public Animation anim;
    [Header("旋转背景")]
    public Transform bg;

    float hongBaoMoney = 0.5f;//成功为0.5，失败为0.1
    string des = "";

    /// <summary>
    /// With speed, this spins the background 30 degrees per second about the negative Z axis, so
    /// one full turn takes 12 seconds.
    /// </summary>
    Vector3 rotateAxis = new Vector3(0, 0, -1f);
    float speed = 30;

    /// <summary>
    /// Server reward from the latest query. OnShow resets it to null, and DoubleBtn does nothing
    /// while it is null.
    /// </summary>
    GameReward gameReward;

    [SerializeField]
    GameObject hongBaoContainer;
    [SerializeField]
    GameObject moneyContainer;
    [SerializeField]
    Text rewardText;
    [SerializeField]
    Image rewardImage;
    /// <summary>
    /// Must hold sprites named btn_hongbao and daxiangqian, because the reward callback looks one
    /// of them up by name.
    /// </summary>
    [SerializeField]
    List<Sprite> rewardSps;

    [Header("双倍按钮")]
    public GameObject doubleBtn;
    #endregion


    public override void OnShow(object obj)
    {
        doubleBtn.SetActive(true);
        // Ceil rounds any fraction up, so 12.1 becomes 13 and the label shows +13.
        moneyNum = Mathf.Ceil((float)RunDlg.instance.topMoneyNum);

        allAime.text = RunDlg.instance.runMatch.goTime2 + "s";
        moneyText.text = "+" + (int)moneyNum;

        hongBaoMoneyText.text = "现金:" + hongBaoMoney.ToString(CultureInfo.InvariantCulture) + "元";

        // Win or loss comes from the shared DatasInfo flag, which OnClose sets back to false.
        if (DatasInfo.instance.winOrLoseBool)
        {
            hongBaoMoney = 0.5f;
            index = 0;
            des = "成功";
        }
        else
        {
            hongBaoMoney = 0.1f;
            index = 1;
            des = "失败";
        }
        // Credited locally straight away, whatever the server query reports later.
        AppData.instance.moneyNum += moneyNum;
        icon.sprite = iconList[index];
        stateText.text = des;

        base.OnShow(obj);

        // Both reward panels stay hidden until the query callback turns on the ones it has rewards
        // for.
        moneyContainer.SetActive(false);
        hongBaoContainer.SetActive(false);

        MonoSingleton<ZenroTroSDK>.instance.HideBanner();
        MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.INTERSTITIAL, ZenroTroSDK.AdPlace.Racing);

        gameReward = null;
        // The level argument is the match level count minus the entries left in mtachNun; the win
        // flag is sent as 1 or 0.
        MonoSingleton<ZenroTroSDK>.instance.QueryResult(ZenroTroSDK.AdPlace.Racing, DatasInfo.instance.matchLevelCount - DatasInfo.instance.mtachNun.Count,
            RunDlg.instance.runMatch.goTime2,
            DatasInfo.instance.winOrLoseBool ? 1 : 0,
            (s) =>
            {
                gameReward = s;

                bool isHongBao = false;
                // Each gameCoin entry overwrites the coin label and each cash entry overwrites the
                // cash label, so with duplicates the last one is shown. Other reward types are
                // ignored.
                foreach (GameReward.RewardInfo reward in s.rewardDtoList)
                {
                    if (reward.rewardType == "gameCoin")
                    {
                        moneyContainer.SetActive(true);
                        moneyText.text = "+" + reward.num;
                    }
                    else if (reward.rewardType == "cash")
                    {
                        isHongBao = true;
                        hongBaoContainer.SetActive(true);
                        hongBaoMoneyText.text = "现金:" + reward.num + "元";
                    }
                }
                rewardText.text = isHongBao ? "恭喜获得红包" : "恭喜获得奖励";
                // Picks the red-packet sprite when any cash reward was found and the coin sprite
                // otherwise. SetNativeSize then resizes the image to that sprite.
                rewardImage.sprite = rewardSps.Find(tmpSp => isHongBao ? tmpSp.name == "btn_hongbao" : tmpSp.name == "daxiangqian");
                rewardImage.SetNativeSize();

            });

        // Reset after the query and the time label have read it; the next race starts from zero
        // through RunMatch.Init.
        RunDlg.instance.runMatch.goTime2 = 0;
    }

    void Update()
    {
        bg.Rotate(rotateAxis * (Time.deltaTime * speed), Space.Self);//旋转
    }

    public void BtnClickList(Button btn)
    {
        MonoSingleton<SoundManager>.instance.Play(SoundId.UIBtn);
        // Buttons are told apart by GameObject name, so renaming a button in the scene breaks its
        // case.
        switch (btn.name)
        {
            case "CloseBtn":
                OnClose();
                break;
            case "DoubleBtn":
                if (gameReward != null)
                {
                    MonoSingleton<ZenroTroSDK>.instance.ReceiveReward(ZenroTroSDK.AdPlace.Racing, gameReward.flowId, (isSuccess) =>
                    {
                        // The button is hidden once the SDK answers, whatever the success flag is.
                        doubleBtn.SetActive(false);
                    });
                }
                    
                break;
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    void OnClose()
    {
        AiBulletPool.instance.RestoreAll();
        AppData.instance.firstMain = false;
        anim.Play("CenterOut");
        // The reset runs only after CenterOut ends, so the dialog stays visible while the
        // animation plays; it hides itself last.
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(anim, "CenterOut", () =>
        {
            DatasInfo.instance.winOrLoseBool = false;
            PlayerControl.instance.Init();
            PlayerControl.instance.Recovery();
            MonoSingleton<UIManager>.instance.HideDlg<RunDlg>(false);
            MonoSingleton<UIManager>.instance.ShowLayer<MainLayer>();
            MonoSingleton<UIManager>.instance.HideDlg<MatchResultDlg>(false);
        }));
    }
}
