// Stand-in for Unity's Handheld: a vibration is printed as a line.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            EngineHost.Print("[vibrate]");
        }
    }
}
