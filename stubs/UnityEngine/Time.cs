// Stand-in for Unity's Time: frame time that EngineHost.Step advances by 1/60 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float frameStep = 1f / 60f;
        static float m_timeScale = 1f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = frameStep;
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; } = frameStep;
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => m_timeScale;
            set => m_timeScale = value < 0f ? 0f : value;
        }

        internal static void ResetClock()
        {
            time = unscaledTime = realtimeSinceStartup = 0f;
            m_timeScale = 1f;
            deltaTime = unscaledDeltaTime = frameStep;
            frameCount = 0;
        }

        internal static void Advance()
        {
            deltaTime = frameStep * m_timeScale;
            unscaledDeltaTime = frameStep;
            time += deltaTime;
            unscaledTime += frameStep;
            // Grows by a fixed 1/60 s each frame, so it counts frames rather than wall-clock time
            // as Unity's does.
            realtimeSinceStartup += frameStep;
            frameCount++;
        }
    }
}
