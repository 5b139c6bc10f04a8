/*
 * Implements IBaseSDK with method bodies that are all empty, so each call returns without any
 * effect.
 */
namespace SDKs
{
    public class iOSSDk : IBaseSDK
    {
        public void LoadAd()
        {
        }

        public void DoStatisticsEvent(string id, string name, string value)
        {
        }

        public void DoStatisticsLevel(int level, LevelStatus status)
        {
        }

        public void HideAd(AdType adType)
        {
        }

        public void ShowAd(AdType adType, string adId)
        {
        }

        public void DoVibration(int time)
        {
        }

        public void DoShare(string msgs)
        {
        }

        public void DoPay(string payId)
        {
        }
    }
}
