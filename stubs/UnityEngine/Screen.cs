// Stand-in for Unity's Screen: the size and safe area that the host sets through EngineHost (1080 x 1920, all safe, by default).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => EngineHost.ScreenWidth;
        public static int height => EngineHost.ScreenHeight;
        public static Rect safeArea => EngineHost.SafeArea ?? new Rect(0f, 0f, EngineHost.ScreenWidth, EngineHost.ScreenHeight);
    }

    public static partial class EngineHost
    {
        public static int ScreenWidth = 1080;
        public static int ScreenHeight = 1920;
        public static Rect? SafeArea;    // null: the whole screen

        static void ResetScreen()
        {
            ScreenWidth = 1080;
            ScreenHeight = 1920;
            SafeArea = null;
        }
    }
}
