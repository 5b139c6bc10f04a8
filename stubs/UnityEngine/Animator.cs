// Stand-in for Unity's Animator without a controller: Play(state) makes that state current (its clip is a blank one of that name, held until another state plays); SetBool and speed keep what code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private string current;
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            current = stateName;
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
            AnimationClip clip;
            if (!clips.TryGetValue(current, out clip))
            {
                clip = new AnimationClip();
                clip.name = current;
                clips[current] = clip;
            }
            return new[] { new AnimatorClipInfo(clip) };
        }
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
