/*
 * Pool list that builds each new unit as a component on a GameObject, cloned from the template
 * when one is set. Pool changes are forwarded to the Pool_Comp given through setPool.
 */
using JalveTia.Comp;
using UnityEngine;

namespace JalveTia.Pool
{
    public class Pool_UnitList_Comp : Pool_UnitList<Pooled_BehaviorUnit>
    {
        protected Pool_Comp m_pool = null;
        public void setPool(Pool_Comp pool)
        {
            m_pool = pool;
        }

        protected override Pooled_BehaviorUnit createNewUnit<UT>()
        {
            GameObject go = null;
            // Only a GameObject template is cloned. Any other template, or none, yields an empty
            // GameObject named after UT.
            if(m_template != null && m_template is GameObject)
            {
                go = GameObject.Instantiate((GameObject)m_template);
            }
            else
            {
                go = new GameObject();
                go.name = typeof(UT).Name;
            }
            // Appends the creation counter, so with m_createdNum at 3 a clone named Bullet(Clone)
            // becomes Bullet(Clone)_3.
            go.name += "_" + m_createdNum;
            UT comp = go.GetComponent<UT>();
            if(comp == null)
            {
                comp = go.AddComponent<UT>();
            }
            comp.DoInit(InitState.SecondInited);
            return comp;
        }

        protected override void OnUnitChangePool(Pooled_BehaviorUnit unit)
        {
            if(m_pool != null)
            {
                m_pool.OnUnitChangePool(unit);
            }
        }
    }
}
