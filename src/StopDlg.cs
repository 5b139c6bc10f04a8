/*
 * A pause dialog for a run. OnShow lowers the UI player camera depth to 0, counts pause opens
 * against AppData.stopClickIn, hides the banner and shows an interstitial. CloseBtn resumes the
 * run once the exit clip ends: it restores depth 8 and clears PlayerControl.stopBool. GiveUpBtn
 * closes RunDlg, then either returns to the main layer through BackMain or, in a match, shows
 * MatchResultDlg.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StopDlg : BaseDlg
{
    [Header("攻击力")]
    public Text atk;
    [Header("生命值")]
    public Text hp;
    [Header("已经获取到的道具")]
    public List<GameObject> itemList;
    [Header("道具ID")]
    public List<GameObject> itemId;
    public Animation anim;
    [Header("数值")]
    public List<Text> numList;
    public override void OnShow(object obj)
    {
        PlayerControl.instance.UiPlayerCameraDepth(0);
        Init();
        base.OnShow(obj);
        // stopClickNum wraps to 0 when it reaches stopClickIn; with stopClickIn 3 it goes 1, 2, 0.
        // The interstitial below is shown whatever its value.
        AppData.instance.stopClickNum++;
        if (AppData.instance.stopClickNum >= AppData.instance.stopClickIn)
        {
            AppData.instance.stopClickNum = 0;
        }

        ZenroTroSDK.instance.HideBanner();
        // Ad place Racing while in a match, BreakThrough otherwise.
        ZenroTroSDK.AdPlace adPlace = ZenroTroSDK.AdPlace.Racing;
        if (DatasInfo.instance.matchBool)
        {
            adPlace = ZenroTroSDK.AdPlace.Racing;
        }
        else
        {
            adPlace = ZenroTroSDK.AdPlace.BreakThrough;
        }
        ZenroTroSDK.instance.ShowAd(AdType.INTERSTITIAL, adPlace, null);
    }

    void Init()
    {

    }

    public void BtnClick(Button btn)
    {
        UIManager.instance.HideMoveTips();
        SoundManager.instance.Play(Enums.SoundId.UIBtn);
        switch (btn.name)
        {
            case "CloseBtn":
                anim.Play("CenterOut");
                StartCoroutine(UIManager.instance.AnimListener(anim, "CenterOut", () =>
                {
                    // Depth 8 undoes the 0 set in OnShow before the run resumes.
                    PlayerControl.instance.UiPlayerCameraDepth(8);
                    PlayerControl.instance.stopBool = false;
                    UIManager.instance.HideDlg<StopDlg>();
                }));
                break;
            case "GiveUpBtn":
                UIManager.instance.HideDlg<RunDlg>();
                // RunDlg and the UI player camera are hidden right away, before the exit clip
                // plays.
                PlayerControl.instance.uiPlayerCamera.gameObject.SetActive(false);
                anim.Play("CenterOut");
                StartCoroutine(UIManager.instance.AnimListener(anim, "CenterOut", () =>
                {
                    if(!DatasInfo.instance.matchBool)
                    {
                        BackMain();
                    }
                    else
                    {
                        UIManager.instance.ShowDlg<MatchResultDlg>(null);
                    }
                   
                    UIManager.instance.HideDlg<StopDlg>();
                }));
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Resets run state before going home: the try type, the countdown animation, the combo
    /// display, pooled AI bullets and the player. It then swaps RunDlg for MainLayer.
    /// TopLevelsDlg's lvInfo goes back to the same y values its Start uses.
    /// </summary>
    private void BackMain()
    {
        AppData.instance.tryType = Enums.TryType.No;
        RunDlg.instance.runCountDown.PlayAnim("Idle");
        UIManager.instance.HideDlg<TopLevelsDlg>();
        RunDlg.instance.comboObj.SetActive(false);
        AiBulletPool.instance.RestoreAll();
        AppData.instance.firstMain = false;
        if (TopLevelsDlg.instance != null)
        {
            TopLevelsDlg.instance.lvInfo.localPosition = new Vector3(0, App.instance.longScreen ? -122 : -140, 0);
        }
        PlayerControl.instance.Init(false);
        PlayerControl.instance.Recovery();
        UIManager.instance.HideDlg<RunDlg>();
        UIManager.instance.ShowLayer<MainLayer>();
    }
}
