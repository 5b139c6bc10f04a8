/*
 * Spawns ItemObs units from pooled prefabs and records each one in itemList until RestoreAll
 * returns them. Both CreateItem overloads fetch the Pool_Comp singleton named after the chosen
 * prefab, set that prefab as template, parent the pool under this object, take a unit and place
 * it. Placement comes either from serialized position, angles and scale or from a copied reference
 * Transform. Neither overload calls ItemObs.Init, so the caller must set endPos where needed and
 * call Init afterwards.
 */
using JalveTia;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using JalveTia.Comp;
using JalveTia.Pool;

public class ItemObsPool : BaseBehavior
{
    public static ItemObsPool instance;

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
    public List<ItemObs> itemList;


    Vector3 startV0 = Vector3.zero;
    Vector3 scaleV3 = new Vector3(1, 1, 1);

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
    /// <summary>
    /// Each tracked item gets restore, then the list is replaced with a new empty one rather than
    /// cleared.
    /// </summary>
    public void RestoreAll()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].restore();
        }

        itemList = new List<ItemObs>();
    }

   

    string _name = "";
    Quaternion qu0 = new Quaternion(0, 0, 0, 0);

    /// <summary>
    /// 生成一个方块
    /// </summary>
    /// <param name="index"></param>
    public GameObject CreateItem(int index, BaseData.TransVector3 pos, BaseData.TransVector3 angle, BaseData.TransVector3 scale, Transform target = null)
    {
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<ItemObs>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        ItemObs cnUnit = m_Pool.takeUnit<ItemObs>();


        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (target != null)
        {
            cnUnit.transform.SetParent(target);
        }
        // After an optional reparent to target, world position and angles are applied, but scale
        // is applied as local.
        cnUnit.transform.localScale = scale.ToVector3();
        cnUnit.transform.position = pos.ToVector3();
        cnUnit.transform.eulerAngles = (angle.ToVector3());


        itemList.Add(cnUnit);
        return cnUnit.gameObject;
    }

    /// <summary>
    /// 生成道具
    /// </summary>
    /// <param name="index"></param>
    /// <param name="startObj"></param>
    /// <param name="_target"></param>
    /// <returns></returns>
    public GameObject CreateItem(int index, Transform startObj, Transform _target = null)
    {
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<ItemObs>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        ItemObs cnUnit = m_Pool.takeUnit<ItemObs>();


        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (_target != null)
        {
            cnUnit.transform.SetParent(_target);
        }
        // Scale is copied as localScale while position and rotation are world values. If startObj
        // and the new unit sit under different parents, their world sizes can differ.
        cnUnit.transform.localScale = startObj.localScale;
        cnUnit.transform.position = startObj.position;
        cnUnit.transform.rotation = startObj.rotation;


        itemList.Add(cnUnit);
        return cnUnit.gameObject;
    }
}
