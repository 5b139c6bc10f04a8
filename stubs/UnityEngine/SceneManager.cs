// Stand-in for Unity's SceneManager and Scene: the one scene that the host builds, named through EngineHost.SceneName.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = EngineHost.SceneName };
    }
}

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static string SceneName = "Main";
    }
}
