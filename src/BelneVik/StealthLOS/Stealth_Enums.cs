/*
 * Enemy patrol styles and line-of-sight alert states. The values are spaced apart rather than
 * consecutive; for example, Chase is 10.
 */
using UnityEngine;
namespace BelneVik.StealthLOS
{
	public enum EnemyPatrolType
	{
		Rewind = 0,
		Loop = 2,
		FacingOnly = 5,
	}
    
	public enum EnemyLOSState
	{
		Patrol = 0,
		Alert = 5,
		Chase = 10,
		Confused = 15,
	}

	public enum EnemyLOS2DState
	{
		Patrol = 0,
		Alert = 5,
		Chase = 10,
		Confused = 15,
	}
}
