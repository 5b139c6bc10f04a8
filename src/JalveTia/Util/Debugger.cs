/*
 * Static wrappers that forward messages to Unity's Debug log, warning and error output, with one
 * variant that tags the current frame.
 */
using UnityEngine;

namespace JalveTia.Util
{
    public static class Debugger
    {

        public static void LogAtFrame(string infor)
        {
            // With Time.frameCount at 120, the message "hit" prints as "[120]hit".
            Debug.Log("[" + Time.frameCount + "]" + infor);
        }

        public static void Log(string infor)
        {
            Debug.Log(infor);
        }

        public static void LogWarning(string infor)
        {
            Debug.LogWarning(infor);
        }


        public static void LogError(string infor)
        {
            Debug.LogError(infor);
        }
    }
}
