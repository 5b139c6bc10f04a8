using JalveTia;
using UnityEngine;
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;

/// <summary>
/// Per-prefab pools for enemy shots, shells and grenades, tracked for RestoreAll.
/// </summary>
public class AiBulletPool : BaseBehavior
{
    public static AiBulletPool instance;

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
    public List<AiBullet> itemList;

    /// <summary>
    /// 手榴弹爆炸的位置
    /// </summary>
    [Header("手榴弹爆炸的位置")]
    public Vector3 explosionPos;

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

        itemList = new List<AiBullet>();
    }

    string _name = "";

    /// <summary>
    /// 生成子弹: from start toward end. explodeTime (frames) above 0 makes it a grenade that waits
    /// there; secondGrenade is the second grenade of a double throw.
    /// </summary>
    public GameObject CreateBullet(int index, Transform start, Vector3 end, int atk, Transform parent = null, float speed = 10, int explodeTime = 0, bool secondGrenade = false)
    {
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<AiBullet>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        AiBullet cnUnit = m_Pool.takeUnit<AiBullet>();

        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (parent != null)
        {
            cnUnit.transform.SetParent(parent);
        }
        cnUnit.transform.localScale = scaleV3;
        cnUnit.transform.position = start.position;
        cnUnit.transform.rotation = start.rotation;

        itemList.Add(cnUnit);
        cnUnit.Init(index, end, atk, speed, explodeTime);
        return cnUnit.gameObject;
    }
}
