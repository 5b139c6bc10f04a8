namespace Net
{
    /// <summary>
    /// One entry of a rank list reply; the game reads none of its fields.
    /// </summary>
    public class RankInfo
    {
    }
}
