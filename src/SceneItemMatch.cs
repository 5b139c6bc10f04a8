/*
 * Sets up a racing match when the StartRacingGame message arrives. It picks the required number of
 * distinct random level numbers, stores the preset win or lose result and a random opponent head
 * and name in DatasInfo, then opens the match dialog. Clicking only asks the SDK to start the
 * match.
 */
using System;
using Events;
using UIs.Dlgs;
using UnityEngine;

public class SceneItemMatch : MonoBehaviour
{
	private void Awake()
	{
		MonoSingleton<MessageManager>.instance.AddListener<int, int>("StartRacingGame", new MessageManager.Callback<int, int>(this.OnStartMatch));
	}

	private void OnStartMatch(int totalCloseNum, int result)
	{
		PlayerControl.instance.mCamera.gameObject.SetActive(false);
		DatasInfo.instance.mtachNun.Clear();
		// The loop picks distinct values from 3 to 59, since the integer maximum of Random.Range
		// is exclusive. That gives 57 possible values, so totalCloseNum must not exceed 57.
		while (DatasInfo.instance.mtachNun.Count < totalCloseNum)
		{
			int item = UnityEngine.Random.Range(3, 60);
			if (!DatasInfo.instance.mtachNun.Contains(item))
			{
				DatasInfo.instance.mtachNun.Add(item);
			}
		}
		DatasInfo.instance.matchLevelCount = totalCloseNum;
		// A result of 1 means the match is preset as a win; any other value is a loss.
		DatasInfo.instance.winOrLoseBool = (result == 1);
		DatasInfo.instance.matchBool = true;
		// The opponent head index ranges from 0 to 19.
		DatasInfo.instance.otherHead = UnityEngine.Random.Range(0, 20);
		DatasInfo.instance.nickName = DatasInfo.instance.GetChinessName();
		MonoSingleton<UIManager>.instance.ShowDlg<MatchDlg>(null);
	}

	public void OnClick()
	{
		MonoSingleton<ZenroTroSDK>.instance.StartRacingGame();
	}
}
