// Stand-in for Unity's Resources and TextAsset: loads what lies under EngineHost.ResourcesRoot — prefabs written in the
// project's text format (<path>.prefab, see Prefab.cs), text files as TextAssets, and blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Only .txt files load as TextAssets here, whereas Unity also loads other extensions, such
        /// as .bytes, .json and .xml, as TextAssets.
        /// </summary>
        static readonly string[] textExtensions = { ".txt" };
        static readonly string[] artTypes = { "AudioClip", "Sprite", "Material" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            if (file == null)
            {
                // When no file matches, an AudioClip, Sprite or Material request gives a blank new
                // object named after the path's last part, cached per path and type, whereas
                // Unity's Resources.Load gives null for a path with no asset.
                if (Array.IndexOf(artTypes, systemTypeInstance.Name) < 0) return null;
                return Cached(path + "|" + systemTypeInstance.Name, () =>
                {
                    Object art = (Object)Activator.CreateInstance(systemTypeInstance, true);
                    art.name = Path.GetFileName(path);
                    return art;
                });
            }
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab")
            {
                GameObject prefab = (GameObject)Cached(file, () => Prefab.Read(file));
                if (systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
                return typeof(Component).IsAssignableFrom(systemTypeInstance) ? prefab.GetComponent(systemTypeInstance) : null;
            }
            if (Array.IndexOf(textExtensions, ext) >= 0 && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return Cached(file, () =>
                {
                    byte[] bytes = File.ReadAllBytes(file);
                    return new TextAsset { name = Path.GetFileNameWithoutExtension(file), bytes = bytes, text = File.ReadAllText(file) };
                });
            return null;
        }

        static Object Cached(string key, Func<Object> make)
        {
            if (!cache.TryGetValue(key, out Object o)) cache[key] = o = make();
            return o;
        }

        // The file <path>.<ext> under the resources root, names matched without regard to case as Unity does.
        static string FindFile(string path)
        {
            string dir = EngineHost.ResourcesRoot;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir)) return null;
                string found = null;
                foreach (string entry in Directory.EnumerateFileSystemEntries(dir))
                {
                    string n = Path.GetFileName(entry);
                    bool last = i == parts.Length - 1;
                    if (last ? !Directory.Exists(entry) && string.Equals(Path.GetFileNameWithoutExtension(n), parts[i], StringComparison.OrdinalIgnoreCase) && !n.EndsWith(".meta")
                             : Directory.Exists(entry) && string.Equals(n, parts[i], StringComparison.OrdinalIgnoreCase))
                    { found = entry; break; }
                }
                if (found == null) return null;
                dir = found;
            }
            return dir;
        }

        internal static void Forget() { cache.Clear(); }
    }
}
