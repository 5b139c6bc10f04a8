// Stand-in for Unity's Renderer and its kinds (MeshRenderer, SkinnedMeshRenderer, TrailRenderer): keep what code sets; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material m_Material;

        public Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        // No trail points are kept, so there is nothing to clear.
        public void Clear()
        {
        }
    }
}
