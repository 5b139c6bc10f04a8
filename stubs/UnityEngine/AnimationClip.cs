// Stand-in for Unity's AnimationClip: a blank clip with a name and a length in seconds (0 unless the host gives one); it has no events.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
