// Stand-in for Unity's legacy Animation: Play(name) plays that clip for its length (clips come from AddClip; a name without one gets a blank clip of length 0, which ends on the next frame), firing the clip's events as SendMessage to this object as it passes them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        [Serializable]
        private class Entry
        {
            public string name;
            public AnimationClip clip;
        }

        [SerializeField] private List<Entry> m_Clips = new List<Entry>();

        private Dictionary<string, AnimationState> states;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips.Add(new Entry { name = newName, clip = clip });
            States()[newName] = new AnimationState(newName, clip);
        }

        public AnimationState this[string name]
        {
            get { return State(name); }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in States().Values)
                {
                    if (state.playing)
                        return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state;
            return States().TryGetValue(name, out state) && state.playing;
        }

        // As Unity: other clips stop; a clip already playing goes on without rewinding.
        public bool Play(string animation)
        {
            AnimationState target = State(animation);
            foreach (AnimationState state in States().Values)
            {
                if (state != target && state.playing)
                {
                    state.playing = false;
                    state.time = 0;
                }
            }
            if (!target.playing)
            {
                target.playing = true;
                target.time = 0;
                target.startFrame = Time.frameCount;
            }
            return true;
        }

        // A playing clip advances by the frame's scaled time from the frame after Play; at its length it stops and rewinds.
        private void Update()
        {
            foreach (AnimationState state in new List<AnimationState>(States().Values))
            {
                if (!state.playing || state.startFrame == Time.frameCount)
                    continue;
                float from = state.time;
                state.time = Mathf.Min(state.time + Time.deltaTime * state.speed, state.length);
                bool end = state.time >= state.length - 1e-5f;
                if (end)
                {
                    state.playing = false;
                    state.time = 0;
                }
                if (state.clip != null)
                    state.clip.Fire(gameObject, from, end ? state.length : state.time);
            }
        }

        private Dictionary<string, AnimationState> States()
        {
            if (states == null)
            {
                states = new Dictionary<string, AnimationState>();
                foreach (Entry entry in m_Clips)
                    states[entry.name] = new AnimationState(entry.name, entry.clip);
            }
            return states;
        }

        // The art is missing: a name without a clip gets a blank one.
        private AnimationState State(string name)
        {
            AnimationState state;
            if (!States().TryGetValue(name, out state))
            {
                AnimationClip blank = new AnimationClip();
                blank.name = name;
                state = new AnimationState(name, blank);
                states[name] = state;
            }
            return state;
        }
    }

    public class AnimationState
    {
        internal bool playing;
        internal int startFrame;
        internal float time;
        internal readonly AnimationClip clip;

        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
        }

        public string name { get; private set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float speed { get; set; } = 1f;
    }
}
