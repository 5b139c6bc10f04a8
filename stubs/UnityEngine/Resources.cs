// Stand-in for Unity's Resources: loads from the folder EngineHost.ResourcesPath by path without extension; text files become TextAssets, art and audio blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExt = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        /// <summary>
        /// Unity also imports other image formats as textures, such as .tif, .exr and .hdr. Here
        /// those files match no type and load as nothing.
        /// </summary>
        static readonly string[] imageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
        static readonly string[] audioExt = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(EngineHost.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Sorted(Directory.GetFiles(dir)))
                if (Path.GetFileNameWithoutExtension(file) == name && Make(file, typeof(T)) is T asset) return asset;
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = Path.Combine(EngineHost.ResourcesPath, path);
            if (!Directory.Exists(dir)) return list.ToArray();
            foreach (string file in Sorted(Directory.GetFiles(dir, "*", SearchOption.AllDirectories)))
                if (Make(file, typeof(T)) is T asset) list.Add(asset);
            return list.ToArray();
        }

        static string[] Sorted(string[] files)
        {
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        // The asset of the wanted type that Unity would import from this file (the same object on every load), or null.
        static Object Make(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            // An image becomes a Sprite whenever exactly Sprite is requested, using the whole
            // texture and a centred pivot. In Unity, whether an image imports as a Sprite depends
            // on the file's import settings.
            Type made = Array.IndexOf(textExt, ext) >= 0 ? typeof(TextAsset)
                : Array.IndexOf(imageExt, ext) >= 0 ? (type == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D))
                : Array.IndexOf(audioExt, ext) >= 0 ? typeof(AudioClip) : null;
            if (made == null || !type.IsAssignableFrom(made)) return null;
            if (loaded.TryGetValue((file, made), out Object o)) return o;
            if (made == typeof(TextAsset)) o = new TextAsset(name, File.ReadAllBytes(file));
            else if (made == typeof(AudioClip)) o = new AudioClip { m_name = name };
            else
            {
                Texture2D tex = Texture2D.FromImage(name, File.ReadAllBytes(file));
                if (made == typeof(Sprite))
                {
                    Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    s.m_name = name;
                    o = s;
                }
                else o = tex;
            }
            loaded[(file, made)] = o;
            return o;
        }
    }
}
