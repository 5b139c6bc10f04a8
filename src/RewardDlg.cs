/*
 * Reward panel that shows the weapon icon of the current character and holds back its close button
 * for 120 frames. OnShow resets the icon and the timer, Update reveals the button once, and
 * closing hides the panel and calls UIManager.ShowRewardPlayer with false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励面板
/// </summary>
public class RewardDlg : BaseDlg
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    [Header("关闭按钮")]
    public GameObject closeBtn;

    /// <summary>
    /// 开始计时
    /// </summary>
    [Header("开始计时")]
    private bool timeGo = true;

    /// <summary>
    /// 时间
    /// </summary>
    [Header("时间")]
    private int time;

    /// <summary>
    /// 名字
    /// </summary>
    [Header("角色名字")]
    public Text playerName;

    /// <summary>
    /// 武器图标
    /// </summary>
    [Header("武器图标")]
    public Image weapIcon;
    [Header("武器图标")]
    public List<Sprite> weapIconList;

    public override void OnShow(object obj)
    {
        // weapIconList is indexed by nowPlayerId, so it needs one sprite per character id,
        // starting at 0.
        weapIcon.sprite = weapIconList[AppData.instance.nowPlayerId];
        weapIcon.SetNativeSize();
        closeBtn.SetActive(false);
        time = 0;
        timeGo = true;

        base.OnShow(obj);
    }

    public void BtnClickList(Button btn)
    {
        MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.UIBtn, false);
        switch (btn.name)
        {
            case "CloseBtn":
                MonoSingleton<UIManager>.instance.HideDlg<RewardDlg>(false);
                MonoSingleton<UIManager>.instance.ShowRewardPlayer(false);

                break;
        }
    }

    /// <summary>
    /// Frame-based: at 60 fps the close button appears after about two seconds, and timeGo then
    /// stays false until the next OnShow.
    /// </summary>
    private void Update()
    {
        if (timeGo)
        {
            time++;
            if (time >= 120)
            {
                closeBtn.SetActive(true);
                time = 0;
                timeGo = false;
            }
        }
    }
}
