// Stand-in for Unity's asset types: TextAsset (a file's text and bytes), Texture/Texture2D, Sprite and AudioClip (blank placeholders named after their file).
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(string name, byte[] bytes) { m_name = name; m_bytes = bytes; }

        public string text => Encoding.UTF8.GetString(m_bytes);
        public byte[] bytes => m_bytes;
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // A blank texture the size that a PNG header gives (0 x 0 for other data).
        internal static Texture2D FromImage(string name, byte[] data)
        {
            bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            Texture2D t = new Texture2D(png ? BigEndian(data, 16) : 0, png ? BigEndian(data, 20) : 0);
            t.m_name = name;
            return t;
        }

        static int BigEndian(byte[] d, int i) => (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }
    }

    /// <summary>
    /// Unity's AudioClip.length is read-only and comes from the audio data; here it is a plain
    /// settable property that stays 0 until something sets it.
    /// </summary>
    public sealed class AudioClip : Object { public float length { get; set; } }
}
