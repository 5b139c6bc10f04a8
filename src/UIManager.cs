using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and hides the dialogs (BaseDlg) and layers (BaseLayer) that lie under this object (inactive
/// until shown). At the start it loads the player's state, takes in the host's data and shows the
/// main menu.
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{
    [Header("是否第一次进入")]
    public bool firstBool = true;

    [Header("角色图标（按角色ID）")]
    public List<Sprite> heroList;

    [Header("武器图标（按武器ID）")]
    public List<Sprite> weaponIcon;

    [Header("滑动提示")]
    public GameObject moveTips;

    [Header("UI相机")]
    public Camera uiCamera;

    [Header("展示用的3D角色")]
    public GameObject rewardPlayer;

    [Header("顶部金币")]
    public TopMoney topMoney;

    [HideInInspector]
    public string timeStamp;

    /// <summary>
    /// Set once the start has loaded the player's state; until then no dialog counts as loaded.
    /// </summary>
    private bool isLoad;

    /// <summary>
    /// Runs once every manager has woken. App.CheckTime waits on IsLoadDlg, so it reads the away
    /// time from the loaded state.
    /// </summary>
    private void Start()
    {
        AppData.LoadData();
        AppData.instance.UpdateUserData();
        AppData.instance.UpdateGameData();
        isLoad = true;
        ShowLayer<MainLayer>();
    }

    public void ShowDlg<T>(object param = null) where T : BaseDlg
    {
        GetComponentInChildren<T>(true).OnShow(param);
    }

    /// <summary>
    /// Callers pass () or (false); the dialog hides at once either way.
    /// </summary>
    public void HideDlg<T>(bool flag = true) where T : BaseDlg
    {
        GetComponentInChildren<T>(true).OnHide();
    }

    public void ShowLayer<T>() where T : BaseLayer
    {
        GetComponentInChildren<T>(true).OnShow(null);
    }

    public void HideLayer<T>(bool flag = true) where T : BaseLayer
    {
        GetComponentInChildren<T>(true).OnHide();
    }

    public bool IsLoadDlg<T>() where T : BaseDlg
    {
        return isLoad && GetComponentInChildren<T>(true) != null;
    }

    /// <summary>
    /// Waits until the clip has stopped playing, then calls back. Run it with StartCoroutine right
    /// after Play.
    /// </summary>
    public IEnumerator AnimListener(Animation anim, string clipName, Action callback)
    {
        while (anim.IsPlaying(clipName))
        {
            yield return null;
        }
        callback?.Invoke();
    }

    public void ShowRewardPlayer(bool show = true)
    {
        rewardPlayer.SetActive(show);
    }

    public void ShowTopMoney()
    {
        topMoney.gameObject.SetActive(true);
        topMoney.RefreshMoney();
    }

    public void HideMoveTips()
    {
        moveTips.SetActive(false);
    }
}
