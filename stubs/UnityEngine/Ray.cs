// Stand-in for Unity's Ray: an origin and a normalised direction.
namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; private set; }
        public Vector3 direction { get; private set; }
    }
}
