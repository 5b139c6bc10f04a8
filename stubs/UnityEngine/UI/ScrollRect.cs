// Stand-in for Unity's UnityEngine.UI.ScrollRect: keeps whether it scrolls vertically.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private bool m_Vertical = true;

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }
    }
}
