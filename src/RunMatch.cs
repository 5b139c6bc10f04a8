/*
 * Shows elapsed match time. It counts Update frames while the game runs without a pause or video
 * ad, and adds one second to goTime2 every 60 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunMatch : MonoBehaviour
{
	public void Init()
	{
		this.goTime1 = 0;
		this.goTime2 = 0;
		this.matchTime.text = "当前用时:" + this.goTime2;
	}

	private void Update()
	{
		this.GoTime();
	}

	private void GoTime()
	{
		if (PlayerControl.instance.gameStart && !SDKControl.Instance.videoAdPlayingBool && !PlayerControl.instance.stopBool)
		{
			this.goTime1++;
			if (this.goTime1 >= 60)
			{
				this.goTime1 = 0;
				this.goTime2++;
			}
		}
		// The text is refreshed every frame even while counting is paused.
		this.matchTime.text = "当前用时:" + this.goTime2;
	}

	[Header("当前用时")]
	public Text matchTime;

	private int goTime1;

	public int goTime2;
}
