/*
 * Tracks the steps left in a level and drives the countdown widget. Init sets the step budget from
 * ScenesInfo, either afresh or as a revive top-up, and ReduceSteps lowers it. Update runs each
 * frame the game is on, the player is alive and not stopped, and no video ad plays. On those
 * frames it redraws the number and fill bar, and starts a flashing warning at five steps or fewer.
 * It kills the player once steps reach zero while enemies remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StepsCountDown : MonoBehaviour
{
    [Header("倒计步数图片")]
    public List<Sprite> spriteList;

    [Header("倒计步数进度条")]
    public Image countDownImg;

    [Header("倒计步数文本")]
    public Text countDownText;

    /// <summary>
    /// Full budget from ScenesInfo.steps; it is the divisor for the fill bar and the cap for steps.
    /// </summary>
    [Header("步数")]
    private int allSteps;
    /// <summary>
    /// Init resets it to allSteps, or on revive adds DatasInfo.reviveSteps and caps the result.
    /// With 30 allowed and 10 revive steps, 0 left becomes 10 and 25 left becomes 30.
    /// </summary>
    [Header("剩余步数")]
    public int steps;

    /// <summary>
    /// Number of Change calls, one per qualifying frame, between background swaps, so the flash
    /// rate depends on frame rate.
    /// </summary>
    [Header("闪烁时间间隔")]
    int changeTime1 = 20;
    /// <summary>
    /// Set once steps drop to 5 or less. While it is true, CountDown shows the red warning and
    /// plays the countdown sound on every qualifying frame; only Init clears it.
    /// </summary>
    [Header("开始闪烁")]
    bool changeBool = false;
    /// <summary>
    /// Frame counter for Change; it is reset on each swap and by Init.
    /// </summary>
    int changeTime2 = 0;
    /// <summary>
    /// Index into spriteList, toggled between 0 and 1 by Change and reset to 0 by Init.
    /// </summary>
    int bgId = 0;

    /// <summary>
    /// Plays Big on each frame while steps equal 5, and Idle when steps reach zero.
    /// </summary>
    [Header("放大动画")]
    public Animation anim;

    /// <summary>
    /// Hidden by Init. It is shown with its TimeOver clip when steps run out while kills remain, in
    /// the same pass that calls PlayerControl.Die.
    /// </summary>
    [Header("步数没有后动画提示")]
    public Animation stepsOverAnim;
    string str = "步";

    [Header("中英文时间到")]
    public List<Sprite> timeSpriteList;
    public Image timeOverImg;

    private void OnEnable()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(bool _goTimeBool = false, bool reviveBool = false)
    {
        //条件判断：中文
        if (AppData.instance.languageType == Enums.LanguageType.Chinese)
        {
            //中文步
            str = "步";
            //中文提示
            timeOverImg.sprite = timeSpriteList[0];
        }
        else
        {
            //英文步/steps
            str = "steps";
            //英文提示
            timeOverImg.sprite = timeSpriteList[1];
        }
        //文字尺寸
        timeOverImg.SetNativeSize();
        //关闭到时间警告
        stepsOverAnim.gameObject.SetActive(false);
        //背景ID从0开始
        bgId = 0;
        //步数
        allSteps = ScenesInfo.instance.steps;
        //条件：是否复活
        if (reviveBool)
        {
            //加上复活增加的步数
            steps += DatasInfo.instance.reviveSteps;
        }
        else
        {
            //从新赋值步数
            steps = allSteps;
        }
        //判断：最大数
        steps = Mathf.Min(allSteps, steps);
        //开始闪烁false
        changeBool = false;
        //时间
        changeTime2 = 0;
        //改变背景
        ChangeBg();
        //文本
        countDownText.text = allSteps.ToString();
        //进度条
        countDownImg.fillAmount = 1f;
    }

    /// <summary>
    /// CountDown runs first so the warning state is current. Change flashes only while enemies
    /// remain, so the sprite stops toggling after the last kill.
    /// </summary>
    private void Update()
    {
        //游戏中
        if (Singleton<DynamicData>.Instance.inGame)
        {
            //玩家目前未死亡
            if (!PlayerControl.instance.dieBool && !PlayerControl.instance.stopBool)
            {
                //未在播放视频广告
                if (!SDKControl.Instance.videoAdPlayingBool)
                {
                    //倒计时
                    CountDown();
                    //判断胜利的倒计步数
                    if (ScenesInfo.instance.killEnemyNum < ScenesInfo.instance.allKillEnemyNum)
                    {
                        //改变倒计时图标
                        Change();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 倒计步数
    /// </summary>
    private void CountDown()
    {
        //条件：bool=true达成
        if (changeBool)
        {
            //闪烁
            RunDlg.instance.ShowRedWarning(true);
            //播放音效
            SoundManager.instance.Play(Enums.SoundId.CountDown);
        }
        //提示时间到
        if (steps <= 0 && ScenesInfo.instance.killEnemyNum < ScenesInfo.instance.allKillEnemyNum)
        {
            //无警告
            RunDlg.instance.ShowRedWarning(false);
            //步数归零
            steps = 0;
            //打开时间到的警告
            stepsOverAnim.gameObject.SetActive(true);
            //播放警告动画
            stepsOverAnim.Play("TimeOver");
            //等待警告动画播放完
            StartCoroutine(UIManager.instance.AnimListener(stepsOverAnim, "TimeOver", () =>{
            }));
            //杀死玩家
            PlayerControl.instance.Die(true);
            //播放Idle动画
            PlayAnim("Idle");
        }
        //时间为5闪烁
        if (steps <= 5)
        {
            //改变倒计时图标
            changeBool = true;
        }
        //等于5放大
        if (steps == 5)
        {
            //放大
            PlayAnim("Big");
        }
        //文本
        if(steps <= 0)
        {
            //显示文本
            countDownText.text = "0";
        }
        else
        {
            //显示剩余时间
            countDownText.text = steps.ToString();
        }
        //进度条
        countDownImg.fillAmount = 1f * steps / allSteps;
    }

    /// <summary>
    /// 警告状态
    /// </summary>
    private void Change()
    {
        //警告打开的状态
        if (changeBool)
        {
            //叠加...
            changeTime2++;
            //叠加到了
            if (changeTime2 >= changeTime1)
            {
                //重置
                changeTime2 = 0;
                //提示颜色
                if (bgId == 0)
                {
                    //橙色背景
                    bgId = 1;
                }
                else
                {
                    //红色背景
                    bgId = 0;
                }
                //条件判断：切换背景
                ChangeBg();
            }
        }
    }

    /// <summary>
    /// 警告背景
    /// </summary>
    private void ChangeBg()
    {
        //显示警告背景
        countDownImg.sprite = spriteList[bgId];
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animName">动画名字</param>
    public void PlayAnim(string animName)
    {
        //播放动画
        anim.Play(animName);
    }

    /// <summary>
    /// 减少倒计时步数
    /// </summary>
    public void ReduceSteps()
    {
        //减少步数
        steps--;
        if (steps > 0)
        {

        }
        else
        {
            //给闪烁动画
            PlayAnim("Idle");
            // Clamped so repeated calls never leave steps negative; CountDown then sees zero on
            // its next pass.
            steps = 0;
        }
    }
}
