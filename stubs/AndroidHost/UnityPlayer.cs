// Stand-in for Java's com.unity3d.player.UnityPlayer and the game's Activity: the current activity runs runOnUiThread's runnable at once; UnitySendMessage reaches the game on the main loop.
using UnityEngine;

namespace AndroidHost
{
    public static class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();

        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            EngineHost.Post(() => GameObject.Find(gameObjectName)?.SendMessage(methodName, message));
        }
    }

    public class Activity
    {
        public void runOnUiThread(AndroidJavaRunnable runnable)
        {
            runnable();
        }
    }
}
