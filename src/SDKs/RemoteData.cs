/*
 * Declares RemoteData as a class with no members.
 */
namespace SDKs
{
    public class RemoteData
    {
    }
}
