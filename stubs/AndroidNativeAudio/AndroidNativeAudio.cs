// Stand-in for the AndroidNativeAudio plugin (Android SoundPool): records the files loaded and the plays, and prints each play.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeAudio
{
    private static readonly List<string> files = new List<string>();
    private static int streams;

    /// <summary>
    /// The files played, in order (host side, for tests).
    /// </summary>
    public static readonly List<string> Played = new List<string>();

    static AndroidNativeAudio()
    {
        EngineHost.OnReset += () =>
        {
            files.Clear();
            Played.Clear();
            streams = 0;
        };
    }

    public static void makePool(int maxStreams = 16)
    {
    }

    // The file ID is the file's place in the loaded list + 1, so never 0.
    public static int load(string audioFile, bool usePersistentDataPath = false, Action<int> callback = null)
    {
        files.Add(audioFile);
        int fileID = files.Count;
        if (callback != null)
        {
            callback(fileID);
        }
        return fileID;
    }

    // Returns the new stream's ID, or 0 for an unknown file ID.
    public static int play(int fileID, float leftVolume = 1, float rightVolume = -1, int priority = 1, int loop = 0, float rate = 1)
    {
        if (fileID < 1 || fileID > files.Count)
        {
            return 0;
        }
        Played.Add(files[fileID - 1]);
        EngineHost.Print("[sound] native play " + files[fileID - 1]);
        return ++streams;
    }
}
