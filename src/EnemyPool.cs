/*
 * Spawns AIEnemy units from pooled prefabs and records every spawned unit in itemList so
 * RestoreAll can hand them all back. Each CreateItem call looks up the Pool_Comp singleton keyed
 * by "Pool_" plus the chosen prefab's name, sets that prefab as the pool's template, parents the
 * pool under this object and takes a unit. It then places the unit either from serialized vectors
 * or by copying a reference Transform. OnInitFirst publishes the component through the static
 * instance, so callers can't use EnemyPool.instance until that has run.
 */
using JalveTia;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using JalveTia.Comp;
using JalveTia.Pool;

public class EnemyPool : BaseBehavior
{
    public static EnemyPool instance;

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
    public List<AIEnemy> itemList;


    /// <summary>
    /// ai开始移动
    /// </summary>
    [Header("ai开始移动")]
    public bool aiMoveBool;


    /// <summary>
    /// 正常的材质
    /// </summary>
    [Header("正常的材质")]
    public List<Material> n_MaterialList;

    /// <summary>
    /// 中毒的的材质
    /// </summary>
    [Header("中毒的的材质")]
    public List<Material> p_MaterialList;


    /// <summary>
    /// 冰冻的的材质
    /// </summary>
    [Header("冰冻的的材质")]
    public List<Material> i_MaterialList;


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
    /// Calls restore on every tracked enemy, then swaps in a new list instead of clearing the old
    /// one, so any outside reference to the old list still holds the restored units.
    /// </summary>
    public void RestoreAll()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].restore();
        }

        itemList = new List<AIEnemy>();
    }

   

    string _name = "";
    Quaternion qu0 = new Quaternion(0, 0, 0, 0);

    /// <summary>
    /// 生成一个方块
    /// </summary>
    /// <param name="index"></param>
    public GameObject CreateItem(int index, BaseData.TransVector3 pos, BaseData.TransVector3 angle, BaseData.TransVector3 scale, Transform parent = null)
    {
        // The pool key is built from the prefab's name, not its index. An index outside itemPrefab
        // throws ArgumentOutOfRangeException before any pool is looked up.
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<AIEnemy>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        AIEnemy cnUnit = m_Pool.takeUnit<AIEnemy>();


        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (parent != null)
        {
            cnUnit.transform.SetParent(parent);
        }
        // Scale is applied as local scale but position and angles as world values. When a parent
        // is given, the scale is therefore relative to that parent while the placement is not.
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
    /// <param name="_parent"></param>
    /// <returns></returns>
    public GameObject CreateItem(int index, Transform startObj, Transform _parent = null)
    {
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<AIEnemy>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        AIEnemy cnUnit = m_Pool.takeUnit<AIEnemy>();


        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (_parent != null)
        {
            cnUnit.transform.SetParent(_parent);
        }
        cnUnit.transform.localScale = startObj.localScale;
        cnUnit.transform.position = startObj.position;
        cnUnit.transform.rotation = startObj.rotation;


        itemList.Add(cnUnit);
        return cnUnit.gameObject;
    }
}
