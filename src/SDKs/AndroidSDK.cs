/*
 * Implements IBaseSDK on Android by calling static methods of a Java class through
 * AndroidJavaClass. Enum values are passed as their names, and the level number is passed as a
 * string. Both handles are created in the constructor for the same class, so vibration goes
 * through the same class as ads, statistics, sharing and payment.
 */
using UnityEngine;

namespace SDKs
{
    public class AndroidSDK : IBaseSDK
    {
        private AndroidJavaClass sdkControl;
        private AndroidJavaClass sdkDevice;
        internal AndroidSDK()
        {
            sdkControl = new AndroidJavaClass("com.cloud.sdk.controls.SDKController");
            sdkDevice = new AndroidJavaClass("com.cloud.sdk.controls.SDKController");
        }
        public void LoadAd()
        {
            sdkControl?.CallStatic("LoadAd");
        }

        public void DoStatisticsEvent(string id, string name, string value)
        {
            sdkControl?.CallStatic("doStatisticsEvent", id, name, value);
        }

        public void DoStatisticsLevel(int level, LevelStatus status)
        {
            // A level of 3 with status X is sent as "3" and "X".
            sdkControl?.CallStatic("doStatisticsLevel", level.ToString(), status.ToString());
        }

        public void HideAd(AdType adType)
        {
            sdkControl?.CallStatic("hideAd", adType.ToString());
        }

        public void ShowAd(AdType adType, string adId)
        {
            // The bool returned by the Java method is read and then discarded.
            sdkControl?.CallStatic<bool>("showAd", adType.ToString(), adId);
        }

        public void DoVibration(int time)
        {
            sdkDevice?.CallStatic("getVibrations", time, true);
        }

        public void DoShare(string msgs)
        {
            sdkControl?.CallStatic("doShare", msgs);
        }

        public void DoPay(string payId)
        {
            // payId must be a decimal integer string, otherwise int.Parse throws before the Java
            // call is made.
            int pay = int.Parse(payId);
            sdkControl?.CallStatic<bool>("doPay", pay);
        }
    }
}
