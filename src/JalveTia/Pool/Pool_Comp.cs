/*
 * Hands out pooled units by type. getList creates one Pool_UnitList_Comp per unit type when first
 * asked, links it back to this pool, and takeUnit draws from that list. OnUnitChangePool moves a
 * unit under the Work or Idle child according to its InPool state; both children are made in
 * OnInitFirst.
 */
using System;
using System.Collections.Generic;
using JalveTia.Comp;
using UnityEngine;

namespace JalveTia.Pool
{
    /// <summary>
    /// A pool object with one unit list per unit type. Units out at work sit under its "Work"
    /// child; units given back sit, inactive, under its "Idle" child.
    /// </summary>
    public class Pool_Comp : BaseBehavior
    {
        private Dictionary<Type, Pool_UnitList_Comp> m_lists = new Dictionary<Type, Pool_UnitList_Comp>();
        private Transform m_work;
        private Transform m_idle;

        protected override void OnInitFirst()
        {
            m_work = CompUtil.Create(transform, "Work");
            m_idle = CompUtil.Create(transform, "Idle");
        }

        protected override void OnInitSecond()
        {
        }

        protected override void OnUpdate()
        {
        }

        public Pool_UnitList_Comp getList<T>() where T : Pooled_BehaviorUnit
        {
            Pool_UnitList_Comp list;
            // The key is the exact type T, so asking for a base type and then a derived type gives
            // two separate lists.
            if (!m_lists.TryGetValue(typeof(T), out list))
            {
                list = new Pool_UnitList_Comp();
                list.setPool(this);
                m_lists[typeof(T)] = list;
            }
            return list;
        }

        public T takeUnit<T>() where T : Pooled_BehaviorUnit
        {
            return getList<T>().takeUnit<T>();
        }

        public void OnUnitChangePool(Pooled_BehaviorUnit unit)
        {
            if (unit.state().InPool == Pool_Type.Work)
            {
                unit.transform.SetParent(m_work);
                unit.gameObject.SetActive(true);
            }
            else
            {
                // The unit is deactivated before it is reparented, so it is never active while
                // under Idle.
                unit.gameObject.SetActive(false);
                unit.transform.SetParent(m_idle);
            }
        }
    }
}
