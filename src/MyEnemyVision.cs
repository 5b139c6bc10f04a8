using System;
using UnityEngine;

/// <summary>
/// 检测区域: an enemy's sight. While it is active in play, the hero within vision_range and inside
/// the vision_angle cone around its forward (both on the ground plane) is spotted: the enemy's
/// testPlayerBool is set and its attack starts; out of the cone, or with the sight switched off,
/// he is let go. The hero's own one has no enemy and does nothing.
/// </summary>
public class MyEnemyVision : MonoBehaviour
{
    [Header("视野角度")]
    public float vision_angle = 90;

    [Header("视野距离")]
    public float vision_range = 3;

    [Header("所属的敌人")]
    public AIEnemy aiEnemy;

    public void Init()
    {
        if (aiEnemy != null)
        {
            aiEnemy.testPlayerBool = false;
        }
    }

    private void Update()
    {
        if (aiEnemy == null || aiEnemy.dieBool)
        {
            return;
        }
        PlayerControl _player = PlayerControl.instance;
        aiEnemy.testPlayerBool = _player.gameStart && !_player.dieBool && !_player.gameOver && !_player.stopBool
            && InSight(_player.moveObj.transform.position);
        if (aiEnemy.testPlayerBool)
        {
            aiEnemy.StartTimeAttack();
        }
    }

    private void OnDisable()
    {
        Init();
    }

    bool InSight(Vector3 _target)
    {
        Vector3 _offset = _target - transform.position;
        _offset.y = 0;
        Vector3 _forward = transform.forward;
        _forward.y = 0;
        return _offset.magnitude <= vision_range
            && Vector3.Dot(_forward.normalized, _offset.normalized) >= Math.Cos(vision_angle / 2 * Mathf.Deg2Rad);
    }
}
