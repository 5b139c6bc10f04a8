using JalveTia;
using UnityEngine;
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;

/// <summary>
/// Per-prefab pools for effects (hits, deaths, damage numbers), tracked for RestoreAll.
/// </summary>
public class EfPool : BaseBehavior
{
    public static EfPool instance;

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
    public List<EfItem> itemList;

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

    public void RestoreAll()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].restore();
        }

        itemList = new List<EfItem>();
    }

    string _name = "";

    /// <summary>
    /// 生成特效. pos is a world position, also under a parent; num is the amount a damage number
    /// shows, add marks it as a gain.
    /// </summary>
    public GameObject CreateItem(int index, Vector3 pos, Transform parent = null, int num = 0, bool add = false)
    {
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<EfItem>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        EfItem cnUnit = m_Pool.takeUnit<EfItem>();

        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (parent != null)
        {
            cnUnit.transform.SetParent(parent);
        }
        cnUnit.transform.localScale = scaleV3;
        cnUnit.transform.position = pos;

        itemList.Add(cnUnit);
        cnUnit.Init(num, add);
        return cnUnit.gameObject;
    }
}
