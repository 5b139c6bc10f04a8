/*
 * Runs the level's countdown timer by counting Update frames, with 60 counted frames making one
 * second. It only ticks while the game is running and not paused, dead or showing an ad. In the
 * last ten seconds it warns the player and flashes the bar between two sprites. When the time runs
 * out before enough enemies are killed, it plays the time-over animation and kills the player.
 */
using System.Collections.Generic;
using UIs.Dlgs;
using UnityEngine;
using UnityEngine.UI;

public class RunCountDown : MonoBehaviour
{
	private void OnEnable()
	{
	}

	public void Init(bool _goTimeBool = false, bool isRevive = false)
	{
		if (AppData.instance.languageType == Enums.LanguageType.Chinese)
		{
			this.timeOverImg.sprite = this.timeSpriteList[0];
		}
		else
		{
			this.timeOverImg.sprite = this.timeSpriteList[1];
		}
		this.timeOverImg.SetNativeSize();
		this.timeOverAnim.gameObject.SetActive(false);
		this.bgId = 0;
		if (isRevive)
		{
			// On a revive, the seconds left from the previous run (allTime2) are extended by
			// reviveTimes. For example, 5 s left plus 10 gives 15, capped below at the scene's
			// allTime.
			this.allTime1 = this.allTime2 + DatasInfo.instance.reviveTimes;
		}
		else
		{
			this.allTime1 = ScenesInfo.instance.allTime;
		}
		this.allTime1 = Mathf.Min(this.allTime1, ScenesInfo.instance.allTime);
		this.allTime2 = this.allTime1;
		// allTime3 is the total time in frames. For example, 30 s gives 1800, and this is the
		// denominator for the progress bar.
		this.allTime3 = this.allTime2 * 60f;
		this.goTime1 = 0;
		this.goTime2 = 0f;
		this.changeBool = false;
		this.changeTime2 = 0;
		this.ChangeBg();
		this.countDownText.text = this.allTime2 + "s";
		// The fill starts at 1 and falls toward 0 as goTime2, the elapsed frame count, grows.
		this.countDownImg.fillAmount = 1f - this.goTime2 / this.allTime3;
		this.goTimeBool = _goTimeBool;
	}

	private void Update()
	{
		if (PlayerControl.instance.gameStart && Singleton<DynamicData>.Instance.inGame && !PlayerControl.instance.dieBool && !PlayerControl.instance.stopBool && !SDKControl.Instance.videoAdPlayingBool && !MonoSingleton<ZenroTroSDK>.instance.showAdBool)
		{
			this.CountDown();
			// The flashing stops once the kill target is reached, although the countdown keeps
			// running.
			if (ScenesInfo.instance.killEnemyNum < ScenesInfo.instance.allKillEnemyNum)
			{
				this.Change();
			}
		}
	}

	private void CountDown()
	{
		if (this.goTimeBool)
		{
			this.goTime2 += 1f;
			this.goTime1++;
			if (this.goTime1 >= 60)
			{
				// changeBool is set on the tick that reaches 10. Every later whole-second tick
				// then shows the red warning and plays the countdown sound.
				if (this.changeBool)
				{
					RunDlg.instance.ShowRedWarning(true);
					MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.CountDown, false, null);
				}
				this.goTime1 = 0;
				this.allTime2 -= 1f;
			}
			// Time runs out only as a loss when the kill target is unmet. Otherwise the timer just
			// stays at or below zero.
			if (this.allTime2 <= 0f && ScenesInfo.instance.killEnemyNum < ScenesInfo.instance.allKillEnemyNum)
			{
				RunDlg.instance.ShowRedWarning(false);
				this.goTimeBool = false;
				this.allTime2 = 0f;
				this.timeOverAnim.gameObject.SetActive(true);
				this.timeOverAnim.Play("TimeOver");
				base.StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(this.timeOverAnim, "TimeOver", delegate
				{
				}));
				PlayerControl.instance.Die(true);
				this.PlayAnim("Idle");
			}
			if (this.allTime2 <= 10f)
			{
				this.changeBool = true;
			}
			// This check repeats on every counted frame of the second in which the display reads
			// 10.
			if (this.allTime2 == 10f)
			{
				this.PlayAnim("Big");
			}
		}
		this.countDownText.text = this.allTime2 + "s";
		this.countDownImg.fillAmount = 1f - this.goTime2 / this.allTime3;
	}

	private void Change()
	{
		// While flashing, the background alternates between spriteList entries 0 and 1 every
		// changeTime1 (20) counted frames.
		if (this.changeBool)
		{
			this.changeTime2++;
			if (this.changeTime2 >= this.changeTime1)
			{
				this.changeTime2 = 0;
				if (this.bgId == 0)
				{
					this.bgId = 1;
				}
				else
				{
					this.bgId = 0;
				}
				this.ChangeBg();
			}
		}
	}

	private void ChangeBg()
	{
		this.countDownImg.sprite = this.spriteList[this.bgId];
	}

	public void PlayAnim(string animName)
	{
		this.anim.Play(animName);
	}

	[Header("倒计时图片")]
	public List<Sprite> spriteList;

	[Header("倒计时进度条")]
	public Image countDownImg;

	[Header("倒计时文本")]
	public Text countDownText;

	[Header("倒计时")]
	private float allTime1;

	private float allTime2;

	private float allTime3;

	private int goTime1;

	private float goTime2;

	[Header("开始倒计时")]
	public bool goTimeBool;

	[Header("开始闪烁")]
	private bool changeBool;

	[Header("闪烁时间间隔")]
	private int changeTime1 = 20;

	private int changeTime2;

	private int bgId;

	[Header("放大动画")]
	public Animation anim;

	[Header("时间到动画提示")]
	public Animation timeOverAnim;

	[Header("中英文时间到")]
	public List<Sprite> timeSpriteList;

	public Image timeOverImg;
}
