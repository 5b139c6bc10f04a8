// Stand-in for Unity's immediate-mode GUI: GUILayout.Label records its text into EngineHost.GuiLabels for the frame.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => EngineHost.GuiLabels.Add(text);
    }

    public sealed class GUILayoutOption { }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}
