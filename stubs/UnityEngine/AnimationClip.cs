// Stand-in for Unity's AnimationClip: a blank clip with a name, a length in seconds (0 unless the host gives one) and the events that the host adds to it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public float length { get; set; }

        public AnimationEvent[] events { get { return eventList.ToArray(); } }

        public void AddEvent(AnimationEvent evt)
        {
            eventList.Add(evt);
        }

        // The clip moved on from time from to time to: each event in [from, to), and at the clip's end those at its length, goes to the object as SendMessage.
        internal void Fire(GameObject target, float from, float to)
        {
            foreach (AnimationEvent e in events)
            {
                if (e.time >= from && (e.time < to || to >= length && e.time <= length))
                    target.SendMessage(e.functionName);
            }
        }
    }

    // Stand-in for Unity's AnimationEvent: when in its clip, and the receiver's method name.
    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }
}
