// Stand-in for Unity's Animator: Play(state) makes that state current; its clip is the controller's clip of that name (a blank one when there is none), which advances by the frame's scaled time times speed, fires its events as SendMessage to this object as it passes them, and holds at its end until another state plays; SetBool and speed keep what code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        private string current;
        private float time;
        private int startFrame;
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        // As Unity: without a time, a state that is already current goes on; otherwise it starts at that normalized time.
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateName == current && float.IsNegativeInfinity(normalizedTime))
                return;
            current = stateName;
            time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Clip(stateName).length;
            startFrame = Time.frameCount;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        // Empty until a state has been played, then the current state's clip.
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (current == null)
                return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo(Clip(current)) };
        }

        private void Update()
        {
            if (current == null || startFrame == Time.frameCount)
                return;
            AnimationClip clip = Clip(current);
            float from = time;
            time = Mathf.Min(time + Time.deltaTime * speed, clip.length);
            if (time > from)
                clip.Fire(gameObject, from, time);
        }

        private AnimationClip Clip(string name)
        {
            if (m_Controller != null)
            {
                foreach (AnimationClip c in m_Controller.animationClips)
                {
                    if (c.name == name)
                        return c;
                }
            }
            AnimationClip clip;
            if (!clips.TryGetValue(name, out clip))
            {
                clip = new AnimationClip();
                clip.name = name;
                clips[name] = clip;
            }
            return clip;
        }
    }

    // Stand-in for Unity's RuntimeAnimatorController: the clips of its states, one a state of the clip's name, as the host gives them.
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorClipInfo
    {
        private readonly AnimationClip m_Clip;

        internal AnimatorClipInfo(AnimationClip clip)
        {
            m_Clip = clip;
        }

        public AnimationClip clip { get { return m_Clip; } }
    }
}
