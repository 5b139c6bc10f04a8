/*
 * Base MonoBehaviour with empty virtual Awake, Start and Update methods for subclasses to
 * override.
 */
using UnityEngine;

namespace JalveTia.Comp
{
    /*
    行为基础脚本类
    */
    public abstract class AbstractBehavior : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void Update() { }
    }
}
