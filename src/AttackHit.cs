/*
 * Holds a PlayerControl reference; its Start, Update and trigger callbacks have empty bodies.
 */
using UnityEngine;
/// <summary>
/// 攻击判断碰撞
/// </summary>
public class AttackHit : MonoBehaviour
{
    public PlayerControl playerControl;

    void Start()
    {
    }

    void Update()
    {
    }
    private void OnTriggerEnter(Collider other)
    {
    }
    private void OnTriggerStay(Collider other)
    { 
    } 
}
