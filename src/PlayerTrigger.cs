/*
 * Handles the player's trigger contacts: grenades, obstacles, enemies and breakable items. Nothing
 * runs once the player has died. An enemy hit is counted only while the enemy's beHitBool flag is
 * set, and the flag is cleared on the hit. That hit deals the player's attackNum as damage and,
 * when skill_6 is above zero, heals the player by that share of the damage.
 */
using System;
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (this.playerControl.dieBool)
		{
			return;
		}
		// A grenade is triggered through the AiBullet on the collider's parent.
		if (other.gameObject.CompareTag("Grenade") && other.transform.parent != null && other.transform.parent.GetComponent<AiBullet>() != null)
		{
			other.transform.parent.GetComponent<AiBullet>().Blast(true);
		}
		// Obstacles tagged ItemObs do nothing once the game is over.
		if (other.gameObject.CompareTag("ItemObs"))
		{
			if (!PlayerControl.instance.gameOver)
			{
				if (other.transform.GetComponent<ItemObs>() != null)
				{
					if (other.transform.GetComponent<ItemObs>().itemObsType == Enums.ItemObsType.ItemObs1)
					{
						// Passes the player's entire current bloodVolume to ReduceBloodVolume as
						// the amount to remove.
						PlayerControl.instance.ReduceBloodVolume(PlayerControl.instance.bloodVolume);
					}
					if (other.transform.GetComponent<ItemObs>().itemObsType == Enums.ItemObsType.ItemObs2)
					{
						other.transform.GetComponent<ItemObs>().Turn();
					}
				}
				// The ItemObs component may sit on the collider's parent rather than on the
				// collider itself, so both are checked.
				if (other.transform.parent.GetComponent<ItemObs>() != null && other.transform.parent.GetComponent<ItemObs>().itemObsType == Enums.ItemObsType.ItemObs1)
				{
					PlayerControl.instance.ReduceBloodVolume(PlayerControl.instance.bloodVolume);
				}
			}
		}
		// The AIEnemy component is looked up on the collider's parent here. The OtherItem
		// component is looked up on the collider itself, and the two checks run independently.
		if (other.gameObject.CompareTag("AIEnemy"))
		{
			AIEnemy aienemy = null;
			if (other.transform.parent != null)
			{
				aienemy = other.transform.parent.GetComponent<AIEnemy>();
			}
			if (aienemy != null && aienemy.beHitBool)
			{
				// The flag is cleared before the damage is dealt, so further trigger entries from
				// this enemy are ignored until something sets it again.
				aienemy.beHitBool = false;
				this.playerControl.Attack();
				aienemy.ReduceBloodVolume(this.playerControl.attackNum, true);
				if (this.playerControl.skill_6 > 0f)
				{
					// The heal rounds up. For example, attackNum 25 with skill_6 0.1 gives 2.5,
					// which becomes 3. The result is then capped at maxbloodVolume, and the health
					// bar is refreshed from both values.
					int healAmount = (int)Math.Ceiling(this.playerControl.attackNum * this.playerControl.skill_6);
					this.playerControl.bloodVolume += healAmount;
					this.playerControl.bloodVolume = Mathf.Min(this.playerControl.bloodVolume, this.playerControl.maxbloodVolume);
					this.playerControl.enpcHealthBar.MaxValue = (int)this.playerControl.maxbloodVolume;
					this.playerControl.enpcHealthBar.Value = (int)this.playerControl.bloodVolume;
					// Pool item 4 is placed under bloodLossParent and is given the heal amount.
					// Pool item 6 spawns at the attack hit point under moveObj.
					EfPool.instance.CreateItem(4, Vector3.zero, this.playerControl.bloodLossParent, healAmount, true);
					EfPool.instance.CreateItem(6, this.playerControl.attackHitPoint.transform.position, this.playerControl.moveObj.transform, 0, false);
				}
			}
			// Breakable items use the same beHitBool gate, so each item is only struck once.
			OtherItem otherItem = other.GetComponent<OtherItem>();
			if (otherItem != null && otherItem.beHitBool)
			{
				MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.PoSui, false, null);
				otherItem.beHitBool = false;
				this.playerControl.Attack();
				Enums.AiEnemyId aiEnemyId = otherItem.aiEnemyItemInfo.aiEnemyId;
				if (aiEnemyId == Enums.AiEnemyId.banzi || aiEnemyId == Enums.AiEnemyId.Tong)
				{
					// For banzi and Tong the AIEnemy component sits on the same object as the
					// OtherItem. Such an item is counted as a kill, plays its effects and is
					// returned to the pool.
					aienemy = other.GetComponent<AIEnemy>();
					if (aienemy != null)
					{
						ScenesInfo.instance.AddKillEnemy();
						EfPool.instance.CreateItem(19, other.transform.position, null, 0, false);
						if (aiEnemyId == Enums.AiEnemyId.banzi)
						{
							EfPool.instance.CreateItem(18, other.transform.position, null, 0, false);
						}
						if (aiEnemyId == Enums.AiEnemyId.Tong)
						{
							EfPool.instance.CreateItem(20, other.transform.position, null, 0, false);
						}
						// The enemy is removed from EnemyPool's list before restore() is called on
						// it.
						EnemyPool.instance.itemList.Remove(other.transform.GetComponent<AIEnemy>());
						other.transform.GetComponent<AIEnemy>().restore();
					}
				}
				// Hitting a XiangZi stops player movement and clears gameStart before the box is
				// opened.
				if (otherItem.aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.XiangZi)
				{
					this.playerControl.moveBoolIng = false;
					this.playerControl.gameStart = false;
					otherItem.XiangZiOpen();
				}
			}
		}
	}

	public PlayerControl playerControl;
}
