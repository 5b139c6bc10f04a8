// Stand-in for Unity's MonoBehaviour: a script component that runs coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.FindMessage(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!EngineHost.CanStartOn(this)) return null;
            IEnumerator routine = (IEnumerator)EngineHost.Call(this, m, m.GetParameters().Length == 0 ? null : new[] { value }, false);
            return routine == null ? null : EngineHost.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => EngineHost.StopRoutines(this, co => co.methodName == methodName);
        public void StopCoroutine(IEnumerator routine) => EngineHost.StopRoutines(this, co => co.routine == routine);
        public void StopCoroutine(Coroutine routine) => EngineHost.StopRoutines(this, co => co == routine);
        public void StopAllCoroutines() => EngineHost.StopRoutines(this, co => true);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
        internal Coroutine parent;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_waitUntil = -1f;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (m_waitUntil < 0f) m_waitUntil = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_waitUntil - 1e-5f;
                if (!wait) m_waitUntil = -1f;
                return wait;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps straight from 0 to 1 in this stub, while Unity reports values in between
        /// as the operation runs.
        /// </summary>
        public virtual float progress => isDone ? 1f : 0f;
    }
}
