// Stand-in for Unity's UnityEngine.Events.UnityEvent and UnityAction: a list of listeners called in order by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Listeners added at run time are not serialized, so a cloned object starts without them (as in Unity).
    [Serializable]
    public class UnityEvent
    {
        private List<UnityAction> calls;

        private List<UnityAction> Calls
        {
            get { return calls ?? (calls = new List<UnityAction>()); }
        }

        public void AddListener(UnityAction call)
        {
            Calls.Add(call);
        }

        // Calls the listeners present when Invoke starts.
        public void Invoke()
        {
            foreach (UnityAction call in Calls.ToArray())
                call();
        }
    }
}
