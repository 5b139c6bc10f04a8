/*
 * Shows an offline reward passed in as a GameReward. OnShow writes the gameCoin amount into the
 * label and re-enables both buttons. Either button disables both to block repeat taps, and the
 * multiplied one also reports the claim to the SDK by flowId. The dialog then waits one second,
 * plays its exit animation and hides.
 */
using Datas;
using System.Collections;
using Enums;

using UnityEngine;
using UnityEngine.UI;

public class OffLineDlg : BaseDlg
{
    public static OffLineDlg instance;

    [Header("进出场动画")]
    public Animation anim;

    [Header("生成钱的位置")]
    public Transform icon;
    [Header("获得的钱Text")]
    public Text moneyText;
    [Header("获得的钱")]
    public int moneyNum;


    [Header("普通正常领取")]
    public Button getBtn;
    [Header("多倍领取按钮")]
    public Button getBtnX;

    GameReward reward;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void OnShow(object obj)
    {
        // The show argument must be a GameReward, or the cast throws.
        this.reward = (GameReward)obj;
        if (reward.rewardDtoList != null)
        {
            foreach (GameReward.RewardInfo info in reward.rewardDtoList)
            {
                // If there are several gameCoin entries, the last one's number is shown.
                if (info.rewardType == "gameCoin")
                {
                    moneyText.text = info.num;
                }
            }
        }
        ClickEnable(true);
        base.OnShow(obj);
    }

    public void BtnClickList(Button btn)
    {
        MonoSingleton<SoundManager>.instance.Play(SoundId.UIBtn);
        // Disabled before the switch, so a second tap during the one-second delay cannot fire
        // again.
        ClickEnable(false);
        switch (btn.name)
        {
            case "GetBtn":
                break;
            case "GetBtnX":
                MonoSingleton<ZenroTroSDK>.instance.ReceiveOfflineReward(reward.flowId);
                break;
        }
        StartCoroutine(OutHide());
    }

    IEnumerator OutHide()
    {
        yield return new WaitForSeconds(1);
        anim.Play("CenterOut");
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(anim, "CenterOut",
            () =>
            {
                MonoSingleton<UIManager>.instance.HideDlg<OffLineDlg>(false);
            }));
    }

    public void ClickEnable(bool _yes)
    {
        getBtn.enabled = _yes;
        getBtnX.enabled = _yes;
    }
}
