/// <summary>
/// Ad formats passed to IBaseSDK's ShowAd and HideAd, numbered 0 to 3.
/// </summary>
public enum AdType
{
    BANNER = 0,
    VIDEO = 1, 
    SPLASH = 2, 
    INTERSTITIAL = 3,
}
