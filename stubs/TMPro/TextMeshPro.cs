// Stand-in for TextMesh Pro's TMPro.TextMeshPro (3D text): keeps the string it shows.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        [SerializeField] private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }
}
