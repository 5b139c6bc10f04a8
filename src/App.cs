/*
 * Sets the frame rate, turns off multi-touch and flags the screen shape at start, then tracks time
 * spent away from the app to offer an offline reward. Losing focus or quitting stamps
 * AppData.beginSwitchTime and saves. Start and regaining focus restart CheckTime, which waits
 * until UIManager.IsLoadDlg<OffLineDlg>() is true, then adds the away seconds to
 * AppData.switchTime. Once that total reaches DatasInfo.offLineTimeReward, ShowOffLineDlg resets
 * the total and asks ZenroTroSDK for the reward to show in OffLineDlg.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class App : MonoSingleton<App>
{
private Action<bool> callback;

public float _width;

public float _height;

private float aspectRatio;

[Header("设备是否是长屏")]
public bool longScreen = true;

[Header("是否是超长屏幕")]
public bool longLongScreen;

[Header("背景")]
public Transform bg;

private DateTime nowTime;

private DateTime oldTime;

private TimeSpan timeSpan;

[RuntimeInitializeOnLoadMethod]
private static void Initialize()
{
bool flag = SceneManager.GetActiveScene().name == "LoadScene";
}

public override void Awake()
{
base.Awake();
}

private void Start()
{
Application.targetFrameRate = 60;
Input.multiTouchEnabled = false;
this.longLongScreen = false;
this._width = Screen.width;
this._height = Screen.height;
this.aspectRatio = this._width / this._height;
// Width over height picks the layout: 1080x1920 gives 0.5625, so it is not a long screen and bg
// moves up to y 75. 1080x2400 gives 0.45, below 0.47, so it is an extra-long screen. Ratios in
// between keep longScreen true.
if (this.aspectRatio >= 0.562f)
{
this.longScreen = false;
this.bg.transform.localPosition = new Vector3(0f, 75f, 0f);
}
else if (this.aspectRatio < 0.47)
{
this.longLongScreen = true;
}
// Stopping by name first means only one string-started CheckTime loop runs.
base.StopCoroutine("CheckTime");
base.StartCoroutine("CheckTime");
}

private void OnLoadAssetBundle(string bundleInfo)
{
}

private void OnUpdateLoadProgress(float progress)
{
}

private void OnSuccess(bool isSuccess)
{
}

private void OnApplicationFocus(bool focus)
{
// On losing focus, as on quit, beginSwitchTime is stamped before the save, so an app closed from
// the background without a quit still has the time it left.
if (!focus)
{
AppData.instance.beginSwitchTime = DateTime.Now.ToString(CultureInfo.InvariantCulture);
AppData.instance.SaveData();
}
else
{
base.StopCoroutine("CheckTime");
base.StartCoroutine("CheckTime");
}
this.callback = new Action<bool>(this.OnSuccess);
this.callback?.Invoke(false);
}

private void OnApplicationQuit()
{
AppData.instance.beginSwitchTime = DateTime.Now.ToString(CultureInfo.InvariantCulture);
AppData.instance.SaveData();
}

private void Update()
{
}

public IEnumerator CheckTime()
{
while (!UIManager.instance.IsLoadDlg<OffLineDlg>())
{
yield return null;
}
// With no stamp yet, the stamp becomes now, so the away time counts as zero.
if (AppData.instance.beginSwitchTime == "")
{
AppData.instance.beginSwitchTime = DateTime.Now.ToString(CultureInfo.InvariantCulture);
}
this.nowTime = DateTime.Now;
// The stamp is written with the invariant culture, so it is read back the same way; the
// current-culture parse is a fallback for other formats.
if (!DateTime.TryParse(AppData.instance.beginSwitchTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out this.oldTime))
{
this.oldTime = DateTime.Parse(AppData.instance.beginSwitchTime);
}
this.timeSpan = this.nowTime - this.oldTime;
// Only whole seconds count: 1 day 2 h 3 min 4.9 s gives 86400+7200+180+4 = 93784.
ulong awaySeconds = (ulong)(this.timeSpan.Days * 24 * 3600 + this.timeSpan.Hours * 3600 + this.timeSpan.Minutes * 60 + this.timeSpan.Seconds);
AppData.instance.switchTime += awaySeconds;
if (AppData.instance.switchTime >= DatasInfo.instance.offLineTimeReward)
{
this.ShowOffLineDlg();
}
yield break;
}

private void ShowOffLineDlg()
{
// Example: basicOffLine 100, addOffLineNum 0.1 and offLineLv 3 give 100*1.3 = 130 coins.
int moneyNum = (int)(DatasInfo.instance.basicOffLine * (1f + DatasInfo.instance.addOffLineNum * AppData.instance.offLineLv));
if (RunDlg.instance != null)
{
// While RunDlg is active, switchTime is not reset, so the time carries over to the next check.
if (RunDlg.instance.gameObject.activeInHierarchy)
{
return;
}
AppData.instance.switchTime = 0UL;
ZenroTroSDK.instance.QueryOfflineReward(moneyNum, delegate(Datas.GameReward r)
{
if (r != null)
{
// When the returned reward has no list, one gameCoin entry with the local amount is filled in; a
// null reward shows nothing.
if (r.rewardDtoList == null)
{
r.rewardDtoList = new List<Datas.GameReward.RewardInfo>
{
new Datas.GameReward.RewardInfo
{
rewardType = "gameCoin",
num = moneyNum.ToString()
}
};
}
UIManager.instance.ShowDlg<OffLineDlg>(r);
}
});
}
else
{
AppData.instance.switchTime = 0UL;
ZenroTroSDK.instance.QueryOfflineReward(moneyNum, delegate(Datas.GameReward r)
{
if (r != null)
{
if (r.rewardDtoList == null)
{
r.rewardDtoList = new List<Datas.GameReward.RewardInfo>
{
new Datas.GameReward.RewardInfo
{
rewardType = "gameCoin",
num = moneyNum.ToString()
}
};
}
UIManager.instance.ShowDlg<OffLineDlg>(r);
}
});
}
}
}
