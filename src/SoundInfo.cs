using System;
using UnityEngine;

/// <summary>
/// One entry of SoundManager's list: the clip played for an id, as music or as an effect.
/// </summary>
[Serializable]
public class SoundInfo
{
    public Enums.SoundId id;
    public Enums.SoundType type;
    public AudioClip clip;
}
