/*
 * Leaves a trail of afterimages behind the player by calling GhostEffect.CreateGhostEffectObject
 * every createTime frames while PlayerControl reports movement. A per-frame counter counts up
 * while moving and resets whenever movement stops.
 */
using DG.Tweening;
using UnityEngine;

public class Ghost : MonoBehaviour
{
    private GhostEffect m_GhostEffectCOM;

    private GhostEffect cachedGhostEffect
    {
        get
        {
            if (m_GhostEffectCOM == null) m_GhostEffectCOM = GetComponent<GhostEffect>();
            return m_GhostEffectCOM;
        }
    }

    private PlayerControl _playerControl;

    private PlayerControl playerControl
    {
        get
        {
            if (_playerControl == null)
            {
                _playerControl = PlayerControl.instance;
            }

            return _playerControl;
        }
    }

    /// <summary>
    /// Counted in frames. With 2, a ghost spawns on every second moving frame; any value of 1 or
    /// less spawns one every frame.
    /// </summary>
    [Header("频率")] public int createTime = 2;
    
    private int time;

    [Header("透明度，越大，越暗")] private float alpha = 0.5f;

    [Header("持续时间")] private float fadeoutTime = 0.2f;

    /// <summary>
    /// These two strengths are never assigned, so every ghost gets 0 for both.
    /// </summary>
    private float fresnelStrength;
    private float fresnelColorStrength;
    private float mainTexStrength = 0.5f;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        CreateGhost();
    }

    /// <summary>
    /// 主线创建残影
    /// </summary>
    void CreateGhost()
    {
        if (playerControl != null)
        {
            if (playerControl.moveBoolIng)
            {
                time++;
                if (time >= createTime)
                {
                    time = 0;
                    cachedGhostEffect.CreateGhostEffectObject(Color.white, fresnelStrength, fresnelColorStrength,
                        alpha, fadeoutTime, mainTexStrength);
                }
            }
            else
            {
                // Resetting the counter means the first ghost after a stop comes createTime frames
                // after movement resumes.
                time = 0;
            }
        }
    }
}
