/*
 * Lazily created, scene-persistent SDK controller. The Instance getter builds a GameObject named
 * "SDKControl" on first access, and Awake stores only the first instance that wakes. Most entry
 * points have empty bodies. The working parts are banner hiding through baseSDK, the interstitial
 * timing fields, and a counter that spaces out repeated ad loads.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UIElements;

using Enums;
using SDKs;

public class SDKControl : MonoBehaviour
{
    private static SDKControl sInstance;

    public static SDKControl Instance
    {
        get
        {
            if (sInstance == null) {
                var go = new GameObject() {
                    name = "SDKControl",
                };
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<SDKControl>();
            }

            return sInstance;
        }
    }

    private IBaseSDK baseSDK;
    private System.Action<bool> adCallBack;
    private System.Action<bool> payCallBack;
    public SDKSetting sdkSetting;
    public FacebookSdk facebookSdk;
    private bool sendBool;

    [Header("视频广告是否正在播放")]
    public bool videoAdPlayingBool = false;
    //判断是插屏还是视频
    private AdType mType;


    public void Awake()
    {
        videoAdPlayingBool = false;
        if (sInstance == null) {
            sInstance = this;
        }
    }

    public void ShowAd(AdType type, System.Action<bool> callBack = null)
    {
    }
 
    public void HideAd(AdType adType = AdType.BANNER)
    {
        // Does nothing when no SDK implementation is set.
        baseSDK?.HideAd(adType);
    }
   
    

    public void DoStatisticsEvent(string id, string name, string value)
    {
    }

    public void DoStatisticsLevel(int level, LevelStatus status)
    {
    }

    public void DoVibration(int time)
    {
    }

    public void DoShare(string msgs)
    {
    }

    public void DoPay(string payId, System.Action<bool> callBack = null)
    {
    }
    public void OnAdCallBack(string isSuccess = "false")
    {
    }
    public void OnNoAdTip()
    {
    }
    public void OnPayCallBack(string isSuccess = "false")
    {
    }
    public void HasNotchAt(string str)
    {
    }
    public void VideoAdPlaying()
    {
        videoAdPlayingBool = true;
    }
    
    
    [Header("多少时间内如果没出现过视频广告就在过关的时候弹插屏,秒")]
     public int showInieTime = 60;
    public void ShowInieTimeNum(string _time)
    {
        // int.Parse throws on text that is not a whole number, and showInieTime then keeps its old
        // value.
        showInieTime = int.Parse(_time);
        Debug.Log("时间..."+showInieTime);
    }

    private bool showInieTimeBool =false;
    private int showInieTime2 =0;
    private int showInieTime3 =0;
    [Header("是否可以展示插屏")]
    public bool showInieBool =false;//是否可以展示插屏
    /// <summary>
    /// Clears the interstitial permission and both of its counters.
    /// </summary>
    public void ShowInieTimeInit()
    {
        showInieBool = false;
        showInieTimeBool = false;
        showInieTime2 = 0;
        showInieTime3 = 0;
    }
    private void ShowInieTime(){
    }
    
    
    
    
    
    
    //20秒请求一次
    [Header("20秒请求一次")]
     private int loadTime1 =20;
     //请求三次后关闭请求
     [Header("请求三次后关闭请求")]
    private int loadNum1 =3;
    private string str = "";
    /// <summary>
    /// Starts a new series of up to loadNum1 loads; loadTime2 and loadTime3 keep their current
    /// values.
    /// </summary>
    public void LoadAd(){
        loadAdBool = true;
        loadNum2 = 0;
    }

     private bool loadAdBool =false;
     private int loadTime2 =0; 
     private int loadTime3 =0;
     //请求次数
     [Header("请求次数")]
     private int loadNum2 =0;
    /// <summary>
    /// Each call adds 1 to loadTime2, and every 60 calls add 1 to loadTime3. Every 20 of those
    /// trigger one load, so with the defaults a load comes every 1200 calls and the series stops
    /// after 3 loads, at 3600 calls.
    /// </summary>
    private void AutomaticLoadAd(){
        if(loadAdBool){
            loadTime2++;
            if(loadTime2%60==0){
                loadTime2 =0;
                loadTime3 ++;
                if(loadTime3>= loadTime1){
                    loadTime3=0;
                    loadNum2++;
                    baseSDK.LoadAd();
                    if(loadNum2>=loadNum1){
                        loadNum2 =0;
                        loadAdBool =false;
                    }
                }
            }
        }
    }
    private void Update(){
    }
}
