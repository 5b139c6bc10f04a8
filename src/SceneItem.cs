/*
 * Represents one theme card on the main menu. The card shows lock state and progress, and it
 * unlocks a theme once the previous one is complete. Clicking asks the ZenroTroSDK singleton to
 * start a theme. Every card hears the resulting StartBreakThroughGame message, but only the card
 * whose index matches sets up the run. That card computes a global level id, lays out the
 * level-progress strip with boss markers, and opens the run dialogs. MainLayer.unLockSceneIng
 * links the two paths, since it blocks a start while an unlock animation plays.
 */
using System.Collections.Generic;
using Events;
using LitJson;
using UIs.Dlgs;
using UnityEngine;
using UnityEngine.UI;

public class SceneItem : MonoBehaviour
{
	/// <summary>
	/// AppData.instance is read once and then cached.
	/// </summary>
	private AppData ThisAppData
	{
		get
		{
			if (this._thisAppData == null)
			{
				this._thisAppData = AppData.instance;
			}
			return this._thisAppData;
		}
	}

	private void Awake()
	{
	}

	private void OnEnable()
	{
		// Each enabled card listens for the start message. The matching RemoveListener in
		// OnDisable builds an equal delegate from the same target and method.
		MonoSingleton<MessageManager>.instance.AddListener<int>("StartBreakThroughGame", new MessageManager.Callback<int>(this.OnStartBreakThroughGame));
	}

	private void OnDisable()
	{
		if (MonoSingleton<MessageManager>.instance != null)
		{
			MonoSingleton<MessageManager>.instance.RemoveListener<int>("StartBreakThroughGame", new MessageManager.Callback<int>(this.OnStartBreakThroughGame));
		}
	}

	public void Init()
	{
		// The card starts locked with its play button hidden. Only themes below index 3 can show
		// as playable.
		this.unLockEff.gameObject.SetActive(false);
		this.lockAnim.gameObject.SetActive(true);
		this.playBtn.SetActive(false);
		if (this.index == -1 || this.ThisAppData.unLockScenesBool[this.index])
		{
			if (this.index < 3)
			{
				this.lockAnim.gameObject.SetActive(false);
				this.playBtn.SetActive(true);
			}
		}
		// Progress is capped for display. For example, 12 cleared out of 10 reads "10/10".
		if (this.ThisAppData.scenesLevelOK[this.index] >= this.ThisAppData.scenesLevelAll[this.index])
		{
			this.leveNum.text = this.ThisAppData.scenesLevelAll[this.index] + "/" + this.ThisAppData.scenesLevelAll[this.index];
		}
		else
		{
			this.leveNum.text = this.ThisAppData.scenesLevelOK[this.index] + "/" + this.ThisAppData.scenesLevelAll[this.index];
		}
		this.UnLock();
	}

	public void OnStartBreakThroughGame(int mapIndex)
	{
		// The message carries a 1-based map number, so map 2 selects the card with index 1.
		mapIndex--;
		if (mapIndex != this.index)
		{
			return;
		}
		SDKControl.Instance.videoAdPlayingBool = false;
		this.lvNumList = new List<int>();
		// Starting is refused while any card's unlock animation is running.
		if (MainLayer.instance.unLockSceneIng)
		{
			return;
		}
		ScenesInfo.instance.isResetData = false;
		ScenesInfo.instance.unLockScenes = false;
		// The first-game statistics event is sent once, and the firstGame flag is set before it is
		// sent.
		if (!AppData.instance.firstGame)
		{
			AppData.instance.firstGame = true;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("event_7", this.index.ToString());
			SDKControl.Instance.DoStatisticsEvent("6", "event_7", JsonMapper.ToJson(dictionary));
		}
		// The callback starts the run only after the camera has moved to its End state.
		PlayerControl.instance.mCameraMove(delegate()
		{
			PlayerControl.instance.uiPlayerCamera.SetActive(false);
			RunDlg.instance.preventBtnBool = false;
			if (AppData.instance.teachingBool)
			{
				RunDlg.instance.runCountDown.goTimeBool = true;
			}
			RunDlg.instance.StartGame();
		}, Enums.CameraState.End);
		PlayerControl.instance.mCamera.gameObject.SetActive(true);
		ScenesInfo.instance.scenesId = this.index;
		ScenesInfo.instance.killNum = 0;
		ScenesInfo.instance.totaldamage = 0;
		if (this.index == 0)
		{
			ScenesInfo.instance.scenesId = 0;
			MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.BGM01, true, null);
			this.lvNum = AppData.instance.scenesLevelAll[0];
			this.bossLv = AppData.instance.grasslandBoss;
		}
		if (this.index == 1)
		{
			ScenesInfo.instance.scenesId = 1;
			MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.BGM02, true, null);
			this.lvNum = AppData.instance.scenesLevelAll[1];
			this.bossLv = AppData.instance.snowBoss;
		}
		if (this.index == 2)
		{
			ScenesInfo.instance.scenesId = 2;
			MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.BGM03, true, null);
			this.lvNum = AppData.instance.scenesLevelAll[2];
			this.bossLv = AppData.instance.OfficeBoss;
		}
		// Index 3 reuses the grassland boss list, plays no BGM and keeps scenesId equal to the
		// index.
		if (this.index == 3)
		{
			this.lvNum = AppData.instance.scenesLevelAll[3];
			this.bossLv = AppData.instance.grasslandBoss;
		}
		ScenesInfo.instance.themeIndex = this.index;
		// lv_Id is a 1-based level number across all themes: one, plus the levels of every earlier
		// theme, plus the levels cleared in this theme. For example, themes of 10 and 12 levels
		// with 5 cleared in theme 2 give 1 + 10 + 12 + 5 = 28.
		AppData.instance.lv_Id = 1;
		for (int i = 0; i < this.index; i++)
		{
			AppData.instance.lv_Id += AppData.instance.scenesLevelAll[i];
		}
		AppData.instance.lv_Id += AppData.instance.scenesLevelOK[this.index];
		// A finished theme replays its last level, by that level's global id.
		if (AppData.instance.scenesLevelOK[this.index] >= AppData.instance.scenesLevelAll[this.index])
		{
			// For example, theme 0 with 10 levels and 12 cleared gives 1 + 12 = 13, then 13 + (10
			// − 12 − 1) = 10.
			AppData.instance.lv_Id += AppData.instance.scenesLevelAll[this.index] - AppData.instance.scenesLevelOK[this.index] - 1;
		}
		ScenesInfo.instance.allLv = AppData.instance.scenesLevelAll[this.index];
		MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.UIBtn, false, null);
		MonoSingleton<UIManager>.instance.ShowDlg<TopLevelsDlg>(null);
		DatasInfo.instance.skillChoose = false;
		TopLevelsDlg.instance.lvItmeList = new List<GameObject>();
		// The strip has -1 end caps around lvNum zeros. Boss level numbers count from 1, so they
		// map straight onto the entries after the leading cap. For example, lvNum 5 with boss [5]
		// gives [-1, 0, 0, 0, 0, 1, -1].
		this.lvNumList.Add(-1);
		for (int j = 0; j < this.lvNum; j++)
		{
			this.lvNumList.Add(0);
		}
		for (int k = 0; k < this.bossLv.Count; k++)
		{
			this.lvNumList[this.bossLv[k]] = 1;
		}
		this.lvNumList.Add(-1);
		// Caps use UIPool item 0 and are not tracked. Boss entries use item 2 and normal entries
		// use item 1, and both go into lvItmeList in level order.
		for (int l = 0; l < this.lvNumList.Count; l++)
		{
			if (this.lvNumList[l] == -1)
			{
				UIPool.instance.CreateItem(0, TopLevelsDlg.instance.itemParent);
			}
			else if (this.lvNumList[l] == 1)
			{
				TopLevelsDlg.instance.lvItmeList.Add(UIPool.instance.CreateItem(2, TopLevelsDlg.instance.itemParent));
			}
			else
			{
				TopLevelsDlg.instance.lvItmeList.Add(UIPool.instance.CreateItem(1, TopLevelsDlg.instance.itemParent));
			}
		}
		TopLevelsDlg.instance.Init(true);
		MonoSingleton<UIManager>.instance.HideLayer<MainLayer>(false);
		// RunDlg.instance is used below only after this ShowDlg call.
		MonoSingleton<UIManager>.instance.ShowDlg<RunDlg>(null);
		RunDlg.instance.RefreshNowLv();
		PlayerControl.instance.Init(false);
		PlayerControl.instance.Recovery();
		MonoSingleton<UIManager>.instance.firstBool = false;
		RunDlg.instance.Init();
		PlayerControl.instance.otherHp = 0f;
		PlayerControl.instance.otherHpMax = 0f;
		PlayerControl.instance.DAMAGE_REDUCESlider.gameObject.SetActive(false);
		RunDlg.instance.lvMoneyNum = 0;
		MonoSingleton<UIManager>.instance.ShowDlg<LoadingDlg>(null);
	}

	public void BtnClick()
	{
		// Themes from index 3 up show a "not open yet" tip. Other themes start only through the
		// SDK's start message, not directly.
		if (this.index >= 3)
		{
			MonoSingleton<UIManager>.instance.ShowDlg<TipDlg>(new Dictionary<string, object>
			{
				{
					"_text",
					"暂未开放"
				}
			});
			return;
		}
		MonoSingleton<ZenroTroSDK>.instance.StartBreakThroughGame(this.index);
	}

	public void UnLock()
	{
		if (this.index >= 3)
		{
			return;
		}
		// Runs for indices 1 and 2, and only when the card is still locked and the previous theme
		// is fully cleared.
		if (!this.ThisAppData.unLockScenesBool[this.index] && this.index >= 1 && this.ThisAppData.scenesLevelOK[this.index - 1] >= this.ThisAppData.scenesLevelAll[this.index - 1])
		{
			MainLayer.instance.unLockSceneIng = true;
			this.lockAnim.Play("LockAnim2");
			// The unlock is recorded only after LockAnim2 finishes. At that point lv_Id is
			// incremented, the SDK is told, the blocking flag is cleared and the play button is
			// shown.
			base.StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(this.lockAnim, "LockAnim2", delegate
			{
				AppData.instance.lv_Id++;
				this.ThisAppData.unLockScenesBool[this.index] = true;
				MonoSingleton<ZenroTroSDK>.instance.UnlockMap(this.index);
				MainLayer.instance.unLockSceneIng = false;
				this.unLockEff.gameObject.SetActive(true);
				this.unLockEff.Play();
				this.lockAnim.gameObject.SetActive(false);
				this.playBtn.SetActive(true);
			}));
		}
	}

	private Vector3 endV3 = new Vector3(0f, 8f, -5f);

	private Vector3 endQu = new Vector3(66f, 0f, 0f);

	[Header("关卡数")]
	public List<int> lvNumList = new List<int>();

	[Header("该主题，哪几关是boss关")]
	private List<int> bossLv = new List<int>();

	private AppData _thisAppData;

	[Header("场景ID")]
	public int index;

	[Header("按钮")]
	public GameObject playBtn;

	[Header("锁头动画")]
	public Animation lockAnim;

	[Header("关卡数")]
	public Text leveNum;

	[Header("解锁特效")]
	public ParticleSystem unLockEff;

	[Header("改主题有多少关")]
	private int lvNum;
}
