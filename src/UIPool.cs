/*
 * Spawns UIPoolItem elements from pooled prefabs and records them in itemList until RestoreAll
 * restores them. CreateItem takes a unit from the Pool_Comp singleton named after the chosen
 * prefab, optionally reparents it to _target, resets its transform and passes the prefab index to
 * UIPoolItem.Init.
 */
using JalveTia;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using JalveTia.Comp;
using JalveTia.Pool;

public class UIPool : BaseBehavior
{
    public static UIPool instance;

    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp m_Pool;

    /// <summary>
    /// 预制
    /// </summary>
    [Header("预制")]
    public List<GameObject> itemPrefab;

    /// <summary>
    /// 生成的列表
    /// </summary>
    [Header("生成的列表")]
    public List<UIPoolItem> itemList;


    Vector3 startV0 = Vector3.zero;
    Vector3 scaleV3 = new Vector3(1, 1, 1);
    Quaternion startQu = Quaternion.Euler(0,0,0);

    protected override void OnInitFirst()
    {
        instance = this;
    }

    protected override void OnInitSecond()
    {
      
    }

  

    protected override void OnUpdate()
    {
        
    }

    void OnEnable()
    {

    }
    public void RestoreAll()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            // Restores every element, then replaces the list with a new one rather than clearing
            // it.
            itemList[i].restore();
        }

        itemList = new List<UIPoolItem>();
    }

   

    string _name = "";
    Quaternion qu0 = new Quaternion(0, 0, 0, 0);

    /// <summary>
    /// 生成UI池子
    /// </summary>
    /// <param name="index"></param>
    public GameObject CreateItem(int index, Transform _target = null)
    {
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<UIPoolItem>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        UIPoolItem cnUnit = m_Pool.takeUnit<UIPoolItem>();


        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (_target != null)
        {
            cnUnit.transform.SetParent(_target);
        }
        cnUnit.transform.localScale = scaleV3;
        // The position is local, so the element lands on the pivot of _target when one is given,
        // or otherwise on the pivot of whatever parent it kept. Rotation is reset to identity in
        // world space.
        cnUnit.transform.localPosition = startV0;
        cnUnit.transform.rotation = startQu;


        itemList.Add(cnUnit);
        cnUnit.Init(index);//初始化这个UI
        return cnUnit.gameObject;
    }
}
