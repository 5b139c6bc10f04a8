/*
 * Base component for pooled units. It holds its own pool state and, once given its owning list,
 * hands itself back to that list on restore.
 */
using JalveTia.Comp;
using UnityEngine;

namespace JalveTia.Pool
{
    public abstract class Pooled_BehaviorUnit : BaseBehavior, Pool_Unit
    {
        protected Pool_UnitState m_unitState = new Pool_UnitState();
        private Pool_UnitList<Pooled_BehaviorUnit> m_parentList;

        public virtual Pool_UnitState state()
        {
            return m_unitState;
        }

        public virtual void setParentList(object parentList)
        {
            // A list of any other type casts to null, and restore then does nothing.
            m_parentList = parentList as Pool_UnitList<Pooled_BehaviorUnit>;
        }

        public virtual void restore()
        {
            if(m_parentList != null){
                m_parentList.restoreUnit(this);
            }
        }
    }
}
