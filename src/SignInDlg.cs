/*
 * A daily sign-in dialog. OnShow logs an analytics event and builds one SignInItem per
 * SignInConfig entry the first time it runs; on later shows it re-initialises those items. It then
 * sets the claim and ad-claim buttons from AppData's current day and its claimed flags. Clicking
 * GetBtn marks the current day in AppData.dayHaveOk, refreshes that day's item and calls its
 * Reward. AdBack does the same with Reward(true) after a completed ad, and it logs the ad result
 * either way. Awake stores the live dialog in the static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class SignInDlg : BaseDlg
{
    public static SignInDlg instance;
    [Header("Item预设")]
    public GameObject signInItem;
    [Header("生成的预设的父节点")]
    public Transform itemParent;
    /// <summary>
    /// Scratch reference that points at each clone in turn, used only inside the build loop in
    /// OnShow.
    /// </summary>
    private GameObject _obj;
    [Header("获取按钮")]
    public GameObject getBtn;
    [Header("进出场动画")]
    public Animation anim;
    [Header("已经领取按钮")]
    public GameObject getBtnOk;
    [Header("双倍领取")]
    public GameObject adGetBtn;
    [Header("已经双倍领取")]
    public GameObject adGetBtnOk;
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Filled once, on the first show. Its index matches the config entry index and AppData.yesDay,
    /// so the claim code reads the current day's item straight from it.
    /// </summary>
    [Header("生成的Item")]
    List<SignInItem> signInItemList = new List<SignInItem>();

    /// <summary>
    /// Each clone is reset to unit scale and zero rotation, so any scale or rotation on the prefab
    /// does not carry over.
    /// </summary>
    Vector3 veStart = new Vector3(1, 1, 1);
    Quaternion quStart = Quaternion.Euler(0, 0, 0);
    public override void OnShow(object obj)
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("event_2", "1");
        SDKControl.Instance.DoStatisticsEvent("6", "event_2", JsonMapper.ToJson(eventValue));

        // All four buttons are hidden first; the branches below switch on only the ones that fit
        // the current day's state.
        getBtnOk.SetActive(false);
        getBtn.SetActive(false);
        adGetBtn.SetActive(false);
        adGetBtnOk.SetActive(false);
        SignInConfig signInConfig = ConfigManager.instance.SignInConfig;
        // Items are created only on the first show. Later shows reuse them and call Init again, so
        // they reflect any claims made since.
        if (signInItemList.Count == 0)
        {
            for (int i = 0; i < signInConfig.infos.Count; i++)
            {
                _obj = Instantiate(signInItem.gameObject, itemParent);
                _obj.SetActive(true);
                _obj.transform.localScale = veStart;
                _obj.transform.localRotation = quStart;
                _obj.GetComponent<SignInItem>().Init(i, signInConfig);
                signInItemList.Add(_obj.GetComponent<SignInItem>());
            }
        }
        else
        {
            for (int a = 0; a < signInItemList.Count; a++)
            {
                signInItemList[a].Init(a, signInConfig);
            }
        }
        // yesDay indexes dayHaveOk. An unclaimed day shows the claim button and a claimed day
        // shows the already-claimed marker; the ad button follows isShowAd in both cases.
        if (!AppData.instance.dayHaveOk[AppData.instance.yesDay])
        {
            getBtn.SetActive(true);
            adGetBtn.SetActive(AppData.instance.isShowAd);
        }
        else
        {
            getBtnOk.SetActive(true);
            adGetBtn.SetActive(AppData.instance.isShowAd);
        }
        // yesDay is zero-based (it is logged as yesDay + 1), so these are the 2nd, 4th and 6th
        // days. On those days, when maxBool is false, the ad button is swapped for its
        // already-claimed state.
        if(AppData.instance.yesDay == 1 || AppData.instance.yesDay == 3 || AppData.instance.yesDay == 5)
        {
            if (!AppData.instance.maxBool)
            {
                adGetBtnOk.SetActive(AppData.instance.isShowAd);
                adGetBtn.SetActive(false);
            }
        }
        base.OnShow(obj);
        // With ads on, both claim buttons sit 110 units left of centre, beside the ad button.
        // Otherwise they are centred at x 0.
        if (AppData.instance.isShowAd == true)
        {
            getBtnOk.transform.localPosition = new Vector3(-110, -297, 0);
            getBtn.transform.localPosition = new Vector3(-110, -297, 0);
        }
        else
        {
            getBtnOk.transform.localPosition = new Vector3(0, -297, 0);
            getBtn.transform.localPosition = new Vector3(0, -297, 0);
        }

    }
    void Update()
    {
    }
    public void BtnClickList(Button btn)
    {
        SoundManager.instance.Play(Enums.SoundId.UIBtn);
        switch (btn.name)
        {
            // The dialog is hidden only after the CenterOut clip finishes, through UIManager's
            // AnimListener coroutine.
            case "ClostBtn":
                anim.Play("CenterOut");
                StartCoroutine(UIManager.instance.AnimListener(anim, "CenterOut", () =>
                {
                    UIManager.instance.HideDlg<SignInDlg>();
                }));
                break;
            case "GetBtn":
                //领取签到奖励
                Dictionary<string, string> eventValue = new Dictionary<string, string>();
                // The day is sent one-based: yesDay 0 is logged as "1".
                eventValue.Add("signInDay", (AppData.instance.yesDay + 1).ToString());
                SDKControl.Instance.DoStatisticsEvent("5", "signIn", JsonMapper.ToJson(eventValue));

                SignInConfig signInConfig = ConfigManager.instance.SignInConfig;
                // The day is marked claimed before its item is re-initialised and rewarded, so
                // Init runs against the updated flag.
                AppData.instance.dayHaveOk[AppData.instance.yesDay] = true;
                signInItemList[AppData.instance.yesDay].Init(AppData.instance.yesDay, signInConfig);
                signInItemList[AppData.instance.yesDay].Reward();
                getBtn.SetActive(false);
                getBtnOk.SetActive(true);
                adGetBtnOk.SetActive(AppData.instance.isShowAd);
                adGetBtn.SetActive(false);
                break;
            case "AdGetBtn":
                break;
        }
    }

    /// <summary>
    /// Ad callback. On success it runs the same claim steps as GetBtn but calls Reward(true); on
    /// failure it only records an incomplete watch. Both paths end by logging one adWatch event.
    /// </summary>
    private void AdBack(bool success)
    {
        Dictionary<string, string> eventValue = new Dictionary<string, string>();
        eventValue.Add("adUnit", "signInAD");
        if (success)
        {
            eventValue.Add("adComplete", "complete");
            Dictionary<string, string> eventValue2 = new Dictionary<string, string>();
            eventValue2.Add("signInDay", (AppData.instance.yesDay + 1).ToString());
            SDKControl.Instance.DoStatisticsEvent("5", "signIn", JsonMapper.ToJson(eventValue2));

            SignInConfig signInConfig = ConfigManager.instance.SignInConfig;
            AppData.instance.dayHaveOk[AppData.instance.yesDay] = true;
            signInItemList[AppData.instance.yesDay].Init(AppData.instance.yesDay, signInConfig);
            signInItemList[AppData.instance.yesDay].Reward(true);
            getBtn.SetActive(false);
            getBtnOk.SetActive(true);
            adGetBtnOk.SetActive(AppData.instance.isShowAd);
            adGetBtn.SetActive(false);
        }
        else
        {
            eventValue.Add("adComplete", "incomplete");
        }
        SDKControl.Instance.DoStatisticsEvent("5", "adWatch", JsonMapper.ToJson(eventValue));
    }
}
