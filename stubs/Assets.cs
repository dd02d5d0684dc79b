// Stand-in for Unity's assets and application services (Resources, Application, PlayerPrefs, Screen, settings, attributes); not the real Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class ResourceRequest
    {
        public Object asset { get; internal set; }
        public bool isDone => true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> files = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            foreach (var pair in Host.assets)
                if (pair.Key == path && type.IsInstanceOfType(pair.Value)) return pair.Value;
            return FromFile(Path.Combine(Root, path + ".txt"), type) ?? FromFile(Path.Combine(Root, path + ".png"), type);
        }

        /// <summary>
        /// Loads at once and isDone is fixed to true, unlike Unity, where the load runs over later
        /// frames.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path) };

        public static Object[] LoadAll(string path)
        {
            string prefix = path.TrimEnd('/');
            var found = Host.assets.Where(p => prefix == "" || p.Key == prefix || p.Key.StartsWith(prefix + "/")).Select(p => p.Value).ToList();
            string dir = Path.Combine(Root, prefix);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f))
                    found.Add(FromFile(file, typeof(Object)));
            return found.Where(o => o != null).ToArray();
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity frees unreferenced assets and returns an
        /// operation to wait on.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static Object FromFile(string file, Type type)
        {
            if (!File.Exists(file)) return null;
            if (!files.TryGetValue(file, out Object asset))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (file.EndsWith(".txt")) asset = new TextAsset { name = name, text = File.ReadAllText(file) };
                else if (file.EndsWith(".png")) asset = new Sprite { name = name };
                if (asset == null) return null;
                files[file] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RunRunRoy");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void LoadLevel(string name) => Host.LoadScene(name);
        /// <summary>
        /// Only prints the link here, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        internal static string loadedFrom;
        static string File_ => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static void Load()
        {
            if (loadedFrom == File_) return;
            loadedFrom = File_;
            ints.Clear();
            if (!File.Exists(loadedFrom)) return;
            foreach (string line in File.ReadAllLines(loadedFrom))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 2 && int.TryParse(parts[1], out int v)) ints[parts[0]] = v;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            Load();
            return ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        /// <summary>
        /// Writes the whole file on each call, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Load();
            ints[key] = value;
            File.WriteAllLines(loadedFrom, ints.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi { get; set; } = 96;
        /// <summary>
        /// The fullscreen flag is ignored here.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always reports 2048 MB in this stub, unlike Unity, which reports the device's memory.
        /// </summary>
        public static int systemMemorySize => 2048;
    }

    public static class QualitySettings
    {
        internal static int level;
        public static int vSyncCount { get; set; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public enum TransparencySortMode { Default, Perspective, Orthographic }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
