// Stand-in for the Unity engine (UnityEngine): Resources (registered prefabs, TextAssets from the output's Resources/ folder,
// blank placeholders for missing art) and TextAsset. Not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data;
        public TextAsset() { data = new byte[0]; }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        internal static void Reset() { placeholders.Clear(); }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Engine.HasPrefab(path) ? Engine.Prefab(path) : null;
                if (prefab != null)
                    return type != null && typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
                if (type == typeof(GameObject) || (type != null && typeof(Component).IsAssignableFrom(type))) return null;
            }
            if (type == null || type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
                if (type == typeof(TextAsset)) return null;
            }
            // missing art: a blank placeholder of the asked kind
            string key = path + "|" + (type == typeof(Font) ? "font" : "texture");
            // Where nothing is found, Unity's Resources.Load returns null, but this stub hands out
            // a blank 1x1 Texture2D or an empty Font for untyped, texture or font requests. It
            // keeps one per path and kind and remakes it once that object is destroyed.
            Object p;
            if (!placeholders.TryGetValue(key, out p) || !p)
            {
                if (type == typeof(Font)) p = new Font(Path.GetFileName(path));
                else if (type == null || type.IsAssignableFrom(typeof(Texture2D))) p = new Texture2D(1, 1) { name = Path.GetFileName(path) };
                else return null;
                placeholders[key] = p;
            }
            return p;
        }
        static string FindFile(string path)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string ext in new[] { ".json", ".txt", ".bytes", "" })
            {
                string f = Path.Combine(root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }
        public static AsyncOperation UnloadUnusedAssets() { return AsyncOperation.Done(); }
        /// <summary>
        /// This body is empty, whereas Unity unloads the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object o) { }
    }
}
