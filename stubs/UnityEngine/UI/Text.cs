// Stand-in for Unity's UnityEngine.UI.Text: keeps the string it shows.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";

        // As Unity: null becomes the empty string.
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
