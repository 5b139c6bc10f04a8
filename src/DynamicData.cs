/// <summary>
/// State that lives only while the game runs; never saved.
/// </summary>
public class DynamicData : Singleton<DynamicData>
{
    /// <summary>
    /// True while a level is in play.
    /// </summary>
    public bool inGame;
}
