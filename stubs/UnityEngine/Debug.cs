// Stand-in for Unity's Debug: log lines go to EngineHost.Print; drawing gizmo lines does nothing.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message == null ? "Null" : message.ToString());
        public static void LogWarning(object message) => EngineHost.Print("Warning: " + message);
        public static void LogError(object message) => EngineHost.Print("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
