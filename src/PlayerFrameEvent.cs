/*
 * Relays animation events from the player's model to the PlayerControl singleton.
 */
using UnityEngine;

public class PlayerFrameEvent : MonoBehaviour
{
	public void AttackBack()
	{
	}

	public void CreateItemEfPool()
	{
		PlayerControl.instance.CreateItemEfPool();
	}
}
