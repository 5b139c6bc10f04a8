/*
 * Unity-side bridge to two Android Java classes and the current activity, all bound in Awake. Most
 * requests are posted to the Android UI thread through runOnUiThread and make a Java static call.
 * The On* methods take reply strings, parse them and invoke the callback stored by the matching
 * request. Each request kind keeps a single callback field that is cleared after use, so a second
 * request of the same kind made before the reply replaces the first callback. OnSDKCall is a
 * general path that turns a JSON message into a MessageManager broadcast.
 */
using System;
using LitJson;
using UnityEngine;

public class ZenroTroSDK : MonoSingleton<ZenroTroSDK>
{
    private AndroidJavaClass zenroTroClass;
    private AndroidJavaClass bridgeClass;
    private AndroidJavaObject gameActivity;

    public override void Awake()
    {
        base.Awake();
        // The first class receives window, game-entry and limit-query calls, and the second
        // receives ad, reward, upgrade and user-config calls. The activity is the object every
        // UI-thread call is posted through.
        zenroTroClass = new AndroidJavaClass("cn.huidukeji.applibrary.init.ZenrotroAppKit");
        bridgeClass = new AndroidJavaClass("com.yc.BridgeKit");
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        gameActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public string GetGameConfig()
    {
        // Returns an empty JSON object when the class is not bound, so callers can still parse the
        // result.
        if (zenroTroClass == null) {
            return "{}";
        }

        return zenroTroClass.CallStatic<string>("getGameConfig");
    }

    public string GetGameData()
    {
        if (zenroTroClass == null) {
            return "{}";
        }

        return zenroTroClass.CallStatic<string>("getGameUserData");
    }

    public string GetUserConfig()
    {
        if (bridgeClass == null) {
            return "{}";
        }

        return bridgeClass.CallStatic<string>("getUserConfig");
    }

    public void OpenWindow(WindowType type)
    {
        // With no activity the call is skipped and nothing opens.
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            switch (type) {
                case WindowType.PersonalDialog:
                    zenroTroClass?.CallStatic("showPersonalDialog", gameActivity);
                    break;
                case WindowType.RankDialog:
                    zenroTroClass?.CallStatic("showRankDialog", gameActivity);
                    break;
                case WindowType.InviteDialog:
                    zenroTroClass?.CallStatic("startInviteFriendsActivity", gameActivity);
                    break;
                case WindowType.TaskDialog:
                    zenroTroClass?.CallStatic("showTaskDialog", gameActivity);
                    break;
                case WindowType.WithDrawDialog:
                    zenroTroClass?.CallStatic("withDrawLuckMoney", gameActivity);
                    break;
                case WindowType.WithdrawCashDialog:
                    zenroTroClass?.CallStatic("withdrawCash", gameActivity);
                    break;
                case WindowType.ReceiveCashDialog:
                    zenroTroClass?.CallStatic("receiveCash", gameActivity);
                    break;
                case WindowType.TurntableDialog:
                    zenroTroClass?.CallStatic("startTurntableActivity", gameActivity);
                    break;
                case WindowType.SignInDialog:
                    zenroTroClass?.CallStatic("showSigninDialog", gameActivity);
                    break;
                default:
                    // This throw happens when the runnable executes on the UI thread, not in the
                    // caller of OpenWindow.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }));
    }

    public void InitSDK()
    {
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            zenroTroClass?.CallStatic("initMainActivity", gameActivity);
        }));
    }

    /// <summary>
    /// Shape of the JSON that OnSDKCall receives: a message name and an optional comma-separated
    /// argument string.
    /// </summary>
    private class SDKCallObj
    {
        public string method;
        public string args;
    }

    public void OnSDKCall(string args)
    {
        // Any SDK message also clears the ad-playing flag.
        showAdBool = false;
        SDKCallObj obj = JsonMapper.ToObject<SDKCallObj>(args);
        if (string.IsNullOrEmpty(obj.args)) {
            MonoSingleton<Events.MessageManager>.instance.Broadcast(obj.method);
        } else {
            // Each piece becomes the first type it parses as: int, then float, then bool, else
            // string. For example, "2,1.5,true,abc" gives 2, 1.5f, true and "abc", and "1" is
            // always an int, never a bool.
            string[] split = obj.args.Split(',');
            object[] p = new object[split.Length];
            for (int i = 0; i < split.Length; i++) {
                //int
                if (int.TryParse(split[i], out int intVal)) {
                    p[i] = intVal;
                    continue;
                }
                //float
                if (float.TryParse(split[i], out float floatVal)) {
                    p[i] = floatVal;
                    continue;
                }
                //bool
                if (bool.TryParse(split[i], out bool boolVal)) {
                    p[i] = boolVal;
                    continue;
                }
                p[i] = split[i];
            }

            // The values are broadcast under the method name; LevelResultDlg listens for
            // "StartBreakThroughGame" with one int, which args such as "2" supply.
            MonoSingleton<Events.MessageManager>.instance.Broadcast(obj.method, p);
        }
    }

    public void OnReward(string args)
    {
    }

    public void ShowToast(string text, int duration)
    {
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
            AndroidJavaObject c = new AndroidJavaObject("java.lang.String", text);
            // A duration of 1 picks the long toast; any other value picks the short one.
            int paramDuration = toast.GetStatic<int>(duration == 1 ? "LENGTH_LONG" : "LENGTH_SHORT");
            AndroidJavaObject t = toast.CallStatic<AndroidJavaObject>("makeText", gameActivity, c, paramDuration);
            t.Call("show");
        }));
    }

    public void HideBanner()
    {
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            zenroTroClass?.CallStatic("removeBanner");
        }));
    }
    private Action<bool> adCallBack;

    public void OnAdCallBack(string args)
    {
        showAdBool = false;
        // Text that does not parse as a bool leaves success false, and the flag above is cleared
        // even when no callback is waiting.
        bool.TryParse(args, out bool success);
        if (adCallBack == null) {
            return;
        }

        adCallBack(success);
        adCallBack = null;
    }

    public void StartRacingGame()
    {
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            zenroTroClass?.CallStatic("joinRacingGame", gameActivity);
        }));
    }

    public void StartBreakThroughGame(int mapIndex)
    {
        // SDK map numbers are 1-based, so map index 0 is sent as 1.
        mapIndex++;
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            zenroTroClass?.CallStatic("joinBreakThroughGame", gameActivity, mapIndex);
        }));
    }

    private Action<bool> resurrectionCallBack;

    public void OnResurrection(string args)
    {
        bool.TryParse(args, out bool success);
        if (resurrectionCallBack == null) {
            return;
        }

        resurrectionCallBack(success);
        resurrectionCallBack = null;
    }

    public void Resurrection(AdPlace adPlace, Action<bool> callback)
    {
        // Stored before the Java call is posted, so OnResurrection can deliver the result.
        resurrectionCallBack = callback;
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            bridgeClass?.CallStatic("Resurrection", adPlace.ToString());
        }));
    }

    public void HideSplash()
    {
        // Unlike the other calls, this one runs on the calling thread instead of being posted to
        // the UI thread.
        bridgeClass?.CallStatic("hideSplash");
    }

    public bool IsHideLoginReward()
    {
        // Each limit check returns false when the class is not bound.
        if (zenroTroClass != null) {
            return zenroTroClass.CallStatic<bool>("isHideLoginReward");
        }

        return false;
    }

    public bool IsAttackUpgradeLimited()
    {
        if (zenroTroClass != null) {
            return zenroTroClass.CallStatic<bool>("isAttackUpgradeLimited");
        }

        return false;
    }

    public bool IsBloodUpgradeLimited()
    {
        if (zenroTroClass != null) {
            return zenroTroClass.CallStatic<bool>("isBloodUpgradeLimited");
        }

        return false;
    }

    public bool IsOfflineUpgradeLimited()
    {
        if (zenroTroClass != null) {
            return zenroTroClass.CallStatic<bool>("isOfflineUpgradeLimited");
        }

        return false;
    }

    public bool IsExcitationSwitch()
    {
        if (zenroTroClass != null) {
            // The Java side returns an int here, and only 1 counts as on.
            return zenroTroClass.CallStatic<int>("isExcitationSwitch") == 1;
        }

        return false;
    }

    private Action<Datas.GameReward> resultCallBack;

    public void OnQueryResult(string args)
    {
        if (resultCallBack == null) {
            return;
        }

        // The reply is mapped with LitJson into a GameReward before the callback runs, and the
        // field is cleared afterwards.
        resultCallBack(JsonMapper.ToObject<Datas.GameReward>(args));
        resultCallBack = null;
    }

    /// <summary>
    /// The three ints go to the Java call unchanged; LevelResultDlg passes the 1-based scene, the
    /// level and -1.
    /// </summary>
    public void QueryResult(AdPlace adPlace, int val1, int val2, int val3, Action<Datas.GameReward> callback = null)
    {
        resultCallBack = callback;
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            bridgeClass?.CallStatic("QueryResult", adPlace.ToString(), val1, val2, val3);
        }));
    }

    private Action<bool> resultRewardCallBack;

    public void OnReceiveResultReward(string args)
    {
        bool.TryParse(args, out bool success);
        if (resultRewardCallBack == null) {
            return;
        }

        resultRewardCallBack(success);
        resultRewardCallBack = null;
    }

    /// <summary>
    /// flowId identifies the reward from an earlier query; LevelResultDlg takes it from the
    /// GameReward it received.
    /// </summary>
    public void ReceiveReward(AdPlace adPlace, int flowId, Action<bool> callback = null)
    {
        resultRewardCallBack = callback;
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            bridgeClass?.CallStatic("ReceiveReward", adPlace.ToString(), flowId);
        }));
    }

    private Action<Datas.GameReward> offlineRewardCallBack;

    public void OnQueryOfflineReward(string args)
    {
        if (offlineRewardCallBack == null) {
            return;
        }

        offlineRewardCallBack(JsonMapper.ToObject<Datas.GameReward>(args));
        offlineRewardCallBack = null;
    }

    public void QueryOfflineReward(int coin, Action<Datas.GameReward> callback)
    {
        offlineRewardCallBack = callback;
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            bridgeClass?.CallStatic("QueryOfflineReward", coin);
        }));
    }

    /// <summary>
    /// No callback is kept for claiming an offline reward.
    /// </summary>
    public void ReceiveOfflineReward(int flowId)
    {
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            bridgeClass?.CallStatic("ReceiveOfflineReward", flowId);
        }));
    }

    private Action<bool> upgradeCallBack;

    public void OnPropertyUpgrade(string args)
    {
        bool.TryParse(args, out bool success);
        if (upgradeCallBack == null) {
            return;
        }

        upgradeCallBack(success);
        upgradeCallBack = null;
    }

    public void PropertyUpgrade(int level, int cost, int type, Action<bool> callback)
    {
        upgradeCallBack = callback;
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            bridgeClass?.CallStatic("PropertyUpgrade", level, cost, type);
        }));
    }

    /// <summary>
    /// Set when a video ad is requested; cleared by OnAdCallBack and by every OnSDKCall.
    /// </summary>
    [Header("是否正在播放广告,播放时候，停止一切计时")]
    public bool showAdBool = false;

    public void ShowAd(AdType type, AdPlace place, Action<bool> callback = null)
    {
        // Only video ads keep the callback and set showAdBool. For other types the callback
        // argument is dropped, and any earlier video callback stays pending.
        if (type == AdType.VIDEO) {
            adCallBack = callback;

            showAdBool = true;
        }

        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            bridgeClass?.CallStatic("ShowAd", type.ToString(), place.ToString());
        }));
    }

    private Action<bool> unlockCallBack;

    public void OnUnlockSTW(string args)
    {
        bool.TryParse(args, out bool success);
        if (unlockCallBack == null) {
            return;
        }

        unlockCallBack(success);
        unlockCallBack = null;
    }

    /// <summary>
    /// All five values go to the Java call unchanged, and one unlock callback is kept at a time.
    /// </summary>
    public void UnlockSTW(int id, int way, int type, int money, string name, Action<bool> callback = null)
    {
        unlockCallBack = callback;
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            bridgeClass?.CallStatic("UnlockSTW", id, way, type, money, name);
        }));
    }

    public void UnlockMap(int mapId)
    {
        // Converted to 1-based, as in StartBreakThroughGame.
        mapId++;
        gameActivity?.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            zenroTroClass?.CallStatic("unlockMap", gameActivity, mapId);
        }));
    }

    /// <summary>
    /// Each member selects one Java method in OpenWindow; a value outside these throws there.
    /// </summary>
    public enum WindowType
    {
        PersonalDialog,
        RankDialog,
        InviteDialog,
        TaskDialog,
        WithDrawDialog,
        WithdrawCashDialog,
        ReceiveCashDialog,
        TurntableDialog,
        SignInDialog
    }

    /// <summary>
    /// AdPlace values are sent to Java as their ToString text, for example "BreakThrough".
    /// </summary>
    public enum AdPlace
    {
        BreakThrough,
        Racing,
        AHO,
        STW,
        Offline
    }
    
    public void GetIsNewUser()
    {
        // New users get teaching step 1 and existing users step 9; LevelResultDlg treats step 4 as
        // the tutorial run.
        if(zenroTroClass.CallStatic<bool>("isNewUser")){
            Debug.Log("unity新用户...");
            AppData.instance.teaching = 1;//是新用户就关闭小手
            AppData.instance.teachingBool = false;
        }
        else{
            Debug.Log("unity不是新用户...");
            AppData.instance.teaching = 9;
            AppData.instance.teachingBool =true;
        }
    }

    
    
}
