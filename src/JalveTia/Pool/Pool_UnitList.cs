using System.Collections.Generic;

namespace JalveTia.Pool
{
    /// <summary>
    /// Units handed out are in the work list, units given back in the idle list. takeUnit reuses
    /// an idle unit of the asked type before it creates a new one.
    /// </summary>
    public abstract class Pool_UnitList<T> where T : class, Pool_Unit
    {
        protected object m_template = null;
        protected int m_createdNum = 0;
        private List<T> m_workList = new List<T>();
        private List<T> m_idleList = new List<T>();

        public void setTemplate(object template)
        {
            m_template = template;
        }

        public UT takeUnit<UT>() where UT : T
        {
            T unit = m_idleList.Find(item => item is UT);
            if (unit != null)
            {
                m_idleList.Remove(unit);
            }
            else
            {
                unit = createNewUnit<UT>();
                m_createdNum++;
                unit.setParentList(this);
            }
            m_workList.Add(unit);
            unit.state().InPool = Pool_Type.Work;
            OnUnitChangePool(unit);
            return (UT)unit;
        }

        /// <summary>
        /// A unit that is not out at work (already given back, or from another list) is left as
        /// it is.
        /// </summary>
        public void restoreUnit(T unit)
        {
            if (!m_workList.Remove(unit))
            {
                return;
            }
            m_idleList.Add(unit);
            unit.state().InPool = Pool_Type.Idle;
            OnUnitChangePool(unit);
        }

        protected abstract T createNewUnit<UT>() where UT : T;

        protected virtual void OnUnitChangePool(T unit)
        {
        }
    }
}
