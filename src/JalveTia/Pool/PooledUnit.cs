/*
 * Pool contract: each unit exposes an idle-or-working state, accepts its owning list as an untyped
 * object, and can restore itself.
 */
using UnityEngine;

namespace JalveTia.Pool
{
    public enum Pool_Type
    {
        Idle = 0,
        Work = 1,
    }

    public class Pool_UnitState
    {
        public Pool_Type InPool { get; set; }
    }

    public interface Pool_Unit
    {
        Pool_UnitState state();

        void setParentList(object parentList);

        void restore();    
    }
}
