// Stand-in for Java's android.widget.Toast: show() prints the text.
using UnityEngine;

namespace AndroidHost
{
    public class Toast
    {
        public const int LENGTH_SHORT = 0;
        public const int LENGTH_LONG = 1;

        private readonly string text;

        private Toast(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// The context and duration are ignored here, unlike Android, where the duration sets how
        /// long show() keeps the text on screen.
        /// </summary>
        public static Toast makeText(Activity context, string text, int duration)
        {
            return new Toast(text);
        }

        public void show()
        {
            EngineHost.Print("[toast] " + text);
        }
    }
}
