/*
 * Pooled UI element whose only state is the prefab index that UIPool passes to Init after taking
 * it from the pool. Its lifecycle overrides are empty.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// UI的池子
/// </summary>
public class UIPoolItem : Pooled_BehaviorUnit
{
    /// <summary>
    /// 当前的索引，方便点击或者滑动的回调
    /// </summary>
    int index;
    protected override void OnInitFirst()
    {


    }

    protected override void OnInitSecond()
    {
       
    }


    protected override void OnUpdate()
    {

    }

    public void Init(int _index)
    {
        index = _index;
      
    }

  



}
