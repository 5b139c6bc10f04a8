// Stand-in for the Android host app behind ZenroTroSDK: its Java classes by name, its user profile (kept in memory, saved as host-profile.json in the data folder), its replies by UnitySendMessage, and the video ad that waits for the person's answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace AndroidHost
{
    public static class Host
    {
        // The scene names ZenroTroSDK's object so.
        private const string SdkObject = "ZenroTroSDK";
        private const string ProfileFile = "host-profile.json";

        internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private static readonly Dictionary<string, Type> javaClasses = new Dictionary<string, Type>
        {
            { "cn.huidukeji.applibrary.init.ZenrotroAppKit", typeof(ZenrotroAppKit) },
            { "com.yc.BridgeKit", typeof(BridgeKit) },
            { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
            { "android.widget.Toast", typeof(Toast) },
            { "java.lang.String", typeof(string) }
        };

        private static HostProfile profile;
        // The ZenroTroSDK method that the waiting video ad answers, or null when none waits.
        private static string adReply;

        static Host()
        {
            EngineHost.OnReset += () =>
            {
                profile = null;
                adReply = null;
            };
        }

        /// <summary>
        /// The user profile, loaded from the data folder on first use (a new user's when there is no save).
        /// </summary>
        public static HostProfile Profile
        {
            get
            {
                if (profile == null)
                {
                    string path = ProfilePath();
                    if (File.Exists(path))
                    {
                        profile = JsonSerializer.Deserialize<HostProfile>(File.ReadAllText(path), Json);
                    }
                    else
                    {
                        profile = HostProfile.NewUser();
                        Save();
                    }
                }
                return profile;
            }
        }

        /// <summary>
        /// Ends the waiting video ad as the person chose. False when no ad waits.
        /// </summary>
        public static bool AnswerAd(bool watched)
        {
            if (adReply == null)
            {
                return false;
            }
            string method = adReply;
            adReply = null;
            Reply(method, watched ? "true" : "false");
            return true;
        }

        internal static Type JavaClass(string className)
        {
            Type type;
            if (!javaClasses.TryGetValue(className, out type))
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }

        internal static void Save()
        {
            string path = ProfilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Profile, Json));
        }

        internal static void WaitForAd(string what, string replyMethod)
        {
            adReply = replyMethod;
            EngineHost.Print(what + ": type 'ad watch' or 'ad skip'");
        }

        internal static void Reply(string method, string text)
        {
            UnityPlayer.UnitySendMessage(SdkObject, method, text);
        }

        // OnSDKCall carries {"method": ..., "args": "a,b"}; ZenroTroSDK broadcasts the method with the args.
        internal static void Call(string method, string args)
        {
            Reply("OnSDKCall", JsonSerializer.Serialize(new Dictionary<string, string> { { "method", method }, { "args", args } }, Json));
        }

        // MainLayer's listener takes one string: the name of the part of the profile that changed.
        internal static void UserDataChanged(string what)
        {
            Call("OnUserDataChanged", what);
        }

        private static string ProfilePath()
        {
            return Path.Combine(Application.persistentDataPath, ProfileFile);
        }
    }
}
