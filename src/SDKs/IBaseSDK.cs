/*
 * Abstraction over an SDK for ads, statistics, vibration, sharing and payment. It also defines the
 * level status codes reported through DoStatisticsLevel.
 */
namespace SDKs{

    public enum LevelStatus{ 
        Start = 0,
        Finish = 1,
        Fail = 2,
    }
    
    public interface IBaseSDK
    {
        void LoadAd();
        void ShowAd(AdType adType , string adId);

        void HideAd(AdType adType);
        void DoStatisticsEvent(string id, string name, string value);

        void DoStatisticsLevel(int level, LevelStatus status);

        void DoVibration(int time);

        void DoShare(string msgs);

        void DoPay(string payId);

    }
}
