/// <summary>
/// Event identifiers for language change, asset bundle loading and load progress.
/// </summary>
public enum EventKey
{
    EventNone = 0,
    EventLanguageChange = 1,
    EventLoadAssetBundle = 2,
    EventUpdateLoadProgress = 3,
}
