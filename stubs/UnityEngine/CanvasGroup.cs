// Stand-in for Unity's CanvasGroup: keeps the alpha that code sets.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = value; }
        }
    }
}
