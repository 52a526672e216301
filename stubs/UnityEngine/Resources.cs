// Stand-in for Unity's Resources and its asset types (not Unity's code). Assets are the files in
// the "Resources" folder beside the game assembly (AppContext.BaseDirectory), addressed by path
// without extension; GameObjects are the prefabs the host registers with RegisterPrefab (stand-in
// only). Missing assets load as null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        static readonly string[] AudioExt = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };

        static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>Stand-in only: stores prefab as the asset at path. It leaves the scene (no
        /// lifecycle runs on it); Load returns it and Instantiate makes live copies.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.m_IsAsset = true;
            prefab.m_Transform.Detach();
            Lifecycle.Refresh(prefab);
            s_Prefabs[Clean(path)] = prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            path = Clean(path);
            GameObject prefab;
            if (s_Prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && prefab) return prefab;
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir).OrderBy(x => x, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(f) != file || f.EndsWith(".meta")) continue;
                Object asset = Asset(f, systemTypeInstance);
                if (asset != null) return asset;
            }
            return null;
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return LoadAll(path, typeof(T)).Cast<T>().ToArray();
        }

        // Every asset of the type in the folder at path and below (or the one file at path).
        static Object[] LoadAll(string path, Type type)
        {
            path = Clean(path);
            string dir = Path.Combine(Root, path);
            var found = new List<Object>();
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(x => x, StringComparer.Ordinal))
                {
                    if (f.EndsWith(".meta")) continue;
                    Object asset = Asset(f, type);
                    if (asset != null) found.Add(asset);
                }
            }
            else
            {
                Object one = Load(path, type);
                if (one != null) found.Add(one);
            }
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                foreach (KeyValuePair<string, GameObject> kv in s_Prefabs.OrderBy(kv => kv.Key, StringComparer.Ordinal))
                {
                    if ((path.Length == 0 || kv.Key.StartsWith(path + "/")) && kv.Value && !found.Contains(kv.Value)) found.Add(kv.Value);
                }
            }
            return found.ToArray();
        }

        static string Clean(string path) => path.Replace('\\', '/').Trim('/');

        // The file as an asset of the asked type: a concrete asset type takes any file; for a
        // general type the extension decides (text for unknown ones). Loaded once per file and type.
        static Object Asset(string file, Type type)
        {
            Type kind = type;
            if (kind != typeof(TextAsset) && kind != typeof(AudioClip) && kind != typeof(Sprite) && kind != typeof(Texture) && kind != typeof(Material))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                kind = AudioExt.Contains(ext) ? typeof(AudioClip)
                    : ImageExt.Contains(ext) ? typeof(Texture)
                    : ext == ".mat" ? typeof(Material)
                    : ext == ".prefab" || ext == ".unity" || ext == ".asset" ? null
                    : typeof(TextAsset);
                if (kind == null || !type.IsAssignableFrom(kind)) return null;
            }
            string key = file + "|" + kind.Name;
            Object asset;
            if (s_Loaded.TryGetValue(key, out asset)) return asset;
            asset = (Object)Activator.CreateInstance(kind, true);
            asset.name = Path.GetFileNameWithoutExtension(file);
            TextAsset text = asset as TextAsset;
            if (text != null) text.m_Text = File.ReadAllText(file);
            s_Loaded[key] = asset;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        internal string m_Text = "";

        TextAsset()
        {
        }

        public string text => m_Text;
    }

    public sealed class AudioClip : Object
    {
        AudioClip()
        {
        }
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }
    }

    public sealed class Sprite : Object
    {
        Sprite()
        {
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }
    }
}
