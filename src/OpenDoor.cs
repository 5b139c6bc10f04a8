using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    /// <summary>
    /// 动画组件
    /// </summary>
    [Header("开门动画")]
    public Animation anim;
    /// <summary>
    /// 特效组件
    /// </summary>
    [Header("粒子特效")]
    public ParticleSystem lock_1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Resets the door to idle and hides the particles. PlayLock_1 turns them back on.
    /// </summary>
    public void Init()
    {
        anim.Play("DoorIdle");
        lock_1.gameObject.SetActive(false);
    }
    /// <summary>
    /// 播放开门动画
    /// </summary>
    public void OpenDoorIng()
    {
        anim.Play("DoorOpen");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// 播放开门声音
    /// </summary>
    public void OpenDoorSound()
    {
        MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.OpenDoor, false, null);
    }
    /// <summary>
    /// 显示绿色轨迹线
    /// </summary>
    public void Guang()
    {
        GroundInfo.instance.ShowHideGlowLines(true);
    }
    /// <summary>
    /// 播放开门特效
    /// </summary>
    public void PlayLock_1()
    {
        // Also plays the door sound, so calling OpenDoorSound as well plays it twice.
        OpenDoorSound();
        // Activated before Play because Init deactivates it.
        lock_1.gameObject.SetActive(true);
        lock_1.Play();
    }
}
