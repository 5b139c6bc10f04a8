/*
 * Plays background music on one looping source and sound effects on a growing pool of sources; the
 * UI button sound goes through AndroidNativeAudio instead. Volume and the on/off switches are
 * stored in AppData, and the setters push changes to the live sources. Awake creates the music
 * source and the effect root that Play and the setters use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    /// <summary>
    /// Play takes the first entry whose id matches, so a repeated id is shadowed by its earlier
    /// entry.
    /// </summary>
    [SerializeField] private List<SoundInfo> soundInfos;

    private GameObject musicRoot;
    private AudioSource musicAudio;

    private GameObject effectRoot;
    private readonly List<AudioSource> effectAudios = new List<AudioSource>();

    private int fileID;
    private int soundID;

    private string soundName = "";
    /// <summary>
    /// Play sets the music source to 0.3 whenever it starts a new music clip, which overrides this
    /// value for music.
    /// </summary>
    public float volume
    {
        get
        {
            return AppData.instance.volume;
        }
        set
        {
            AppData.instance.volume = value;
            musicAudio.volume = value;
            foreach (var item in effectAudios)
            {
                item.volume = value;
            }
        }
    }

    public bool isMusicOn
    {
        get { return AppData.instance.isMusicOn; }
        set
        {
            AppData.instance.isMusicOn = value;
            if (value)
            {
                musicAudio.Play();
            }
            else
            {
                musicAudio.Stop();
            }
        }
    }

    public bool isEffectOn
    {
        get { return AppData.instance.isEffectOn; }
        set
        {
            AppData.instance.isEffectOn = value;
        }
    }

    public bool isVibrationOn
    {
        get { return AppData.instance.isVibration; }
        set { AppData.instance.isVibration = value; }
    }

    /// <summary>
    /// Maps a clip name to the id returned by AndroidNativeAudio.load; Start loads only the UIBtn
    /// effect, and it stores no id of 0.
    /// </summary>
    private Dictionary<string, int> dic = new Dictionary<string, int>();

    public override void Awake()
    {
        base.Awake();
        musicRoot = new GameObject("MusicRoot");
        musicRoot.transform.parent = transform;
        musicRoot.transform.localPosition = Vector3.zero;
        musicAudio = musicRoot.AddComponent<AudioSource>();
        musicAudio.loop = true;
        effectRoot = new GameObject("EffectRoot");
        effectRoot.transform.parent = transform;
        effectRoot.transform.localPosition = Vector3.zero;
    }


    // Start is called before the first frame update
    void Start()
    {
        AndroidNativeAudio.makePool(16);
        for (int i = 0; i < soundInfos.Count; i++)
        {
            if (soundInfos[i].type == Enums.SoundType.SoundEffect && soundInfos[i].id == Enums.SoundId.UIBtn)
            {
                soundName = "SoundsEffect/" + soundInfos[i].clip.name + ".wav";
                fileID = AndroidNativeAudio.load(soundName, false, null);
                if (fileID != 0)
                    dic.Add(soundInfos[i].clip.name, fileID);
            }
        }
    }

    public void Play(Enums.SoundId id, bool isLoop = false, Action callback = null)
    {
        var info = soundInfos.Find(item => item.id == id);
        if (info == null)
        {
            return;
        }
        if (info.type == Enums.SoundType.SoundMusic)
        {
            // Asking for the clip that is already assigned does nothing, so the track does not
            // restart and no callback is scheduled.
            if (musicAudio.clip == null || musicAudio.clip.name != info.clip.name)
            {
                musicAudio.clip = info.clip;
                if (isMusicOn&&AppData.instance.isMusicOn)
                {
                    musicAudio.volume = 0.3f;
                    musicAudio.Play();
                    if (callback != null)
                        StartCoroutine(AudioCallback(info.clip.length, callback));
                }
            }
        }
        else if (info.type == Enums.SoundType.SoundEffect&&AppData.instance.isEffectOn)
        {
            // This branch is reached only while effects are on; otherwise no source is added and
            // no callback is scheduled.
            AudioSource audio = effectAudios.Find(item => !item.isPlaying);
            // The button sound plays only if Start loaded it; the free source found above goes
            // unused on this path.
            if (id == Enums.SoundId.UIBtn)
            {
                // fileID serves as the out target here and overwrites the value Start left in it.
                if (dic.TryGetValue(info.clip.name, out fileID))
                {
                    soundID = AndroidNativeAudio.play(fileID, 1.0f, -1f, 1, 0, 1f);
                }
                if (callback != null)
                    StartCoroutine(AudioCallback(info.clip.length, callback));
                return;
            }

            // The pool grows by one source whenever every existing effect source is busy. A new
            // source takes the saved volume, as the volume setter gives the existing ones.
            if (audio == null)
            {
                audio = effectRoot.AddComponent<AudioSource>();
                audio.volume = volume;
                effectAudios.Add(audio);
            }

            // The clip is reassigned only when the name differs, so a reused source keeps a clip
            // it already holds.
            if (audio.clip == null || audio.clip.name != info.clip.name)
            {
                audio.clip = info.clip;
            }
            audio.loop = isLoop;
            if (isEffectOn)
                audio.Play();
            if (callback != null)
                StartCoroutine(AudioCallback(info.clip.length, callback));
        }
    }

    /// <summary>
    /// Waits for the clip length in scaled time and then calls back, whether or not the sound
    /// actually played.
    /// </summary>
    public IEnumerator AudioCallback(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    /// <summary>
    /// 暂停音乐
    /// </summary>
    public void PauseMusic()
    {
        musicAudio.Pause();
    }

    /// <summary>
    /// 恢复音乐
    /// </summary>
    public void UnPauseMusic()
    {
        // isPlaying is false for a paused source, so a paused track reaches the else branch as a
        // stopped one does.
        if(musicAudio.isPlaying)
            musicAudio.UnPause();
        else
            musicAudio.Play();
    }
}
