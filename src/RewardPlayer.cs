/*
 * Drives the reward or preview stage that shows a character. It swaps which character model,
 * weapon, type and trail objects are active, plays a character animation matched to the visible
 * weapon, and slowly spins a root transform. Each Show method activates only the list entry at the
 * given index, so an index out of range hides them all.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardPlayer : MonoBehaviour
{
	private void Awake()
	{
		// The last RewardPlayer to wake becomes the static instance.
		RewardPlayer.instance = this;
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// playerList2 must be at least as long as playerList. An id outside the list hides every model
	/// and leaves index unchanged.
	/// </summary>
	public void Init(int id, bool _playAnim = true)
	{
		for (int i = 0; i < this.playerList.Count; i++)
		{
			if (i == id)
			{
				this.index = i;
				this.playerList[i].SetActive(true);
				this.playerList2[i].SetActive(true);
			}
			else
			{
				this.playerList[i].SetActive(false);
				this.playerList2[i].SetActive(false);
			}
		}
	}

	private void Update()
	{
		if (this.rotateObj.gameObject.activeInHierarchy)
		{
			// Turns at 50 degrees per second about the Y axis, scaled by frame time, and only
			// while the node is active in the hierarchy.
			this.rotateObj.Rotate(this.rotateSpeed * this.rotateAxis * Time.deltaTime);
		}
	}

	/// <summary>
	/// The animation name is the ShowPlayerAnimName enum member whose position matches the active
	/// weapon. If several weapons are active the last one wins. If none is active, the previous
	/// name is replayed.
	/// </summary>
	public void PlayAnim()
	{
		for (int i = 0; i < this.weaponList.Count; i++)
		{
			if (this.weaponList[i].activeInHierarchy)
			{
				this.playerAnimName = ((Enums.ShowPlayerAnimName)i).ToString();
			}
		}
		// Restarts the state from its beginning on layer 0.
		this.anim1.Play(this.playerAnimName, 0, 0f);
	}

	public void ShowType(int index)
	{
		for (int i = 0; i < this.typeList.Count; i++)
		{
			if (i == index)
			{
				this.typeList[i].SetActive(true);
			}
			else
			{
				this.typeList[i].SetActive(false);
			}
		}
	}

	public void ShowTrialList(int _index)
	{
		for (int i = 0; i < this.trialList.Count; i++)
		{
			if (i == _index)
			{
				this.trialList[i].SetActive(true);
			}
			else
			{
				this.trialList[i].SetActive(false);
			}
		}
	}

	public void ShowWeapon(int _index)
	{
		// The three weapon lists are kept in step, so weaponList2 and weaponList3 need at least as
		// many entries as weaponList.
		for (int i = 0; i < this.weaponList.Count; i++)
		{
			if (i == _index)
			{
				this.weaponList[i].SetActive(true);
				this.weaponList2[i].SetActive(true);
				this.weaponList3[i].SetActive(true);
			}
			else
			{
				this.weaponList2[i].SetActive(false);
				this.weaponList[i].SetActive(false);
				this.weaponList3[i].SetActive(false);
			}
		}
		// Called after the swap so the animation matches the weapon just shown.
		this.PlayAnim();
	}

	public static RewardPlayer instance;

	[Header("展示的角色的模型")]
	public List<GameObject> playerList;

	[Header("展示的角色的模型2")]
	public List<GameObject> playerList2;

	[Header("角色动画1")]
	public Animator anim1;

	[Header("角色动画2")]
	public Animator anim2;

	[Header("升级特效")]
	public ParticleSystem upEff;

	private int index;

	[Header("类型")]
	public List<GameObject> typeList;

	[Header("拖尾特性")]
	public List<GameObject> trialList;

	[Header("武器")]
	public List<GameObject> weaponList;

	[Header("武器2")]
	public List<GameObject> weaponList2;

	[Header("武器3")]
	public List<GameObject> weaponList3;

	[Header("旋转节点")]
	public Transform rotateObj;

	[Header("旋转速度")]
	private float rotateSpeed = 50f;

	private Vector3 rotateAxis = new Vector3(0f, 1f, 0f);

	private string playerAnimName = "";
}
