/*
 * Spawns Obstacles from pooled prefabs, records them in itemList for RestoreAll and initialises
 * each with its prefab index. Both CreateItem overloads take a unit from the Pool_Comp singleton
 * named after the prefab, reparent it to target when given, place it, add it to the list and then
 * call Obstacles.Init. The overload fed by serialized vectors deactivates the unit while placing
 * it and reactivates it afterwards, so the obstacle's scale-in tween aims at the new scale.
 */
using JalveTia;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using JalveTia.Comp;
using JalveTia.Pool;

public class ObstaclesPool : BaseBehavior
{
    public static ObstaclesPool instance;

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
    public List<Obstacles> itemList;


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
    /// Restores every tracked obstacle, then starts a new list instead of clearing the old one.
    /// </summary>
    public void RestoreAll()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].restore();
        }

        itemList = new List<Obstacles>();
    }

   

    string _name = "";
    Quaternion qu0 = new Quaternion(0, 0, 0, 0);

    /// <summary>
    /// 生成一个障碍
    /// </summary>
    /// <param name="index"></param>
    public GameObject CreateItem(int index, BaseData.TransVector3 pos, BaseData.TransVector3 angle, BaseData.TransVector3 scale, Transform target = null)
    {
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<Obstacles>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        Obstacles cnUnit = m_Pool.takeUnit<Obstacles>();


        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (target != null)
        {
            cnUnit.transform.SetParent(target);
        }
        //安卓端下cnUnit.transform.localScale = scale.ToVector3(); 调用的这个方法，这个障碍物的scale的速度会非常大，用下面一样的方法可以解决
        cnUnit.gameObject.SetActive(false);//这行必须写
        cnUnit.transform.localScale = scale.ToVector3();//这行也必须写
        cnUnit.transform.position = pos.ToVector3();
        cnUnit.transform.eulerAngles = (angle.ToVector3());
        cnUnit.gameObject.SetActive(true);//这行必须写

        itemList.Add(cnUnit);

        cnUnit.Init(index);//初始化这个障碍

        return cnUnit.gameObject;
    }

    /// <summary>
    /// 生成一个障碍
    /// </summary>
    /// <param name="index"></param>
    /// <param name="startObj"></param>
    /// <param name="_target"></param>
    /// <returns></returns>
    public GameObject CreateItem(int index, Transform startObj, Transform _target = null)
    {
        _name = "Pool_" + itemPrefab[index].name;
        m_Pool = Singletons.Get<Pool_Comp>(_name);
        m_Pool.getList<Obstacles>().setTemplate(itemPrefab[index]);
        //越层级
        m_Pool.transform.parent = this.transform;
        Obstacles cnUnit = m_Pool.takeUnit<Obstacles>();


        m_Pool.transform.position = Vector3.zero;
        m_Pool.transform.localScale = scaleV3;

        if (_target != null)
        {
            cnUnit.transform.SetParent(_target);
        }
        // Without the inactive/active toggle, Obstacles.OnEnable is not re-run here, so the scale
        // copied from startObj is not restarted as a pop-in tween.
        cnUnit.transform.localScale = startObj.localScale;
        cnUnit.transform.position = startObj.position;
        cnUnit.transform.rotation = startObj.rotation;


        itemList.Add(cnUnit);

        cnUnit.Init(index);//初始化这个障碍

        return cnUnit.gameObject;
    }
}
