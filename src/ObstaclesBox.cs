using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 障碍物是移动的陷阱的时候，脚本上面距离移动物体多少距离停止
/// </summary>
public class ObstaclesBox : MonoBehaviour
{
    /// <summary>
    /// 移动的陷阱
    /// </summary>
    public Obstacles obstacles;


    /// <summary>
    /// 移动的物体距离自身多远的时候停止
    /// </summary>
    [Header("移动的物体距离自身多远")]
    public float desObst = 1;

    private void OnEnable()
    {
        // Runs again on every enable.
        StartCoroutine(WaitTime());
    }

    System.Collections.IEnumerator WaitTime()
    {
        // Reads des after a 0.01 s delay. When obstacles is null, desObst keeps its inspector
        // value.
        yield return new WaitForSeconds(0.01f);
        if (obstacles != null)
        {
            desObst = obstacles.obstaclesInfo.des;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
