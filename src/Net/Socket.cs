/*
 * Declares Socket as an empty MonoSingleton subclass that adds nothing to its base.
 */
namespace Net
{
    public class Socket : MonoSingleton<Socket>
    {
    }
}
