// Stand-in for the Unity engine (not Unity's code): Resources, asset bundles, audio and saved prefs.
// A bundle is a folder of files that, as in Unity, loads once until the player resets; a prefab
// is the plain text layout that Prefab reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Seconds, from the WAV header: the data chunk's size over the byte rate.
        /// </summary>
        public float length { get; private set; }

        internal AudioClip(string name, byte[] wav)
        {
            this.name = name;
            int byteRate = 1;
            for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
            {
                string chunk = Encoding.ASCII.GetString(wav, at, 4);
                if (chunk == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(wav, at + 16);
                }
                else if (chunk == "data")
                {
                    length = (float)BitConverter.ToInt32(wav, at + 4) / byteRate;
                }
            }
        }
    }

    public class AsyncOperation
    {
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundle : Object
    {
        internal static readonly HashSet<string> loaded = new HashSet<string>();

        private string folder;

        /// <summary>
        /// Null when there is no folder, or when it is loaded already, as Unity refuses a second
        /// load of the same bundle.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return Directory.Exists(path) && loaded.Add(path) ? new AssetBundle { folder = path } : null;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
        }

        /// <summary>
        /// The file whose name without extension is name, as a TextAsset or an AudioClip.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            string file = Directory.GetFiles(folder).FirstOrDefault(path => Path.GetFileNameWithoutExtension(path) == name);
            if (file == null)
            {
                return null;
            }
            if (type == typeof(TextAsset))
            {
                return new TextAsset { name = name, text = File.ReadAllText(file, Encoding.UTF8) };
            }
            return new AudioClip(name, File.ReadAllBytes(file));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// From dataPath/Resources: a .prefab gives a template GameObject, a .png a Sprite.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Application.dataPath + "/Resources/" + path;
            if (File.Exists(file + ".prefab"))
            {
                return Prefab.Read(file + ".prefab");
            }
            if (File.Exists(file + ".png"))
            {
                return new Sprite { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static Object Load(string path, Type type)
        {
            return Load(path);
        }
    }

    /// <summary>
    /// Reads the stand-in layout: after a comment line, one object a line, parents first, as
    /// "path: Component field=value Component ...", the root's path empty.
    /// </summary>
    internal static class Prefab
    {
        internal static GameObject Read(string file)
        {
            GameObject root = null;
            foreach (string line in File.ReadAllLines(file).Skip(1))
            {
                int colon = line.IndexOf(':');
                string path = line.Substring(0, colon);
                int slash = path.LastIndexOf('/');
                GameObject gameObject = new GameObject(path == "" ? Path.GetFileNameWithoutExtension(file) : path.Substring(slash + 1), false);
                if (path == "")
                {
                    root = gameObject;
                }
                else
                {
                    gameObject.transform.SetParent(slash < 0 ? root.transform : root.transform.Find(path.Substring(0, slash)));
                }
                Component component = null;
                foreach (string word in line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    int equals = word.IndexOf('=');
                    if (equals < 0)
                    {
                        component = (Component)Activator.CreateInstance(ComponentType(word));
                        gameObject.Attach(component);
                        continue;
                    }
                    FieldInfo field = component.GetType().GetField(word.Substring(0, equals));
                    string value = word.Substring(equals + 1);
                    field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value) : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            return root;
        }

        private static Type ComponentType(string name)
        {
            foreach (string space in new[] { "UnityEngine.", "UnityEngine.UI.", "" })
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType(space + name);
                    if (type != null && typeof(Component).IsAssignableFrom(type))
                    {
                        return type;
                    }
                }
            }
            throw new ArgumentException("No component named " + name);
        }
    }

    /// <summary>
    /// Kept in a small file in dataPath, so the prefs survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> loaded;

        private static string FilePath
        {
            get { return Application.dataPath + "/PlayerPrefs.txt"; }
        }

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (loaded == null)
                {
                    loaded = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] pair = line.Split('\t');
                            loaded[pair[0]] = pair[1];
                        }
                    }
                }
                return loaded;
            }
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static string GetString(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : "";
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Prefs.Select(pair => pair.Key + "\t" + pair.Value));
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(FilePath);
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("♪ " + clip.name);
        }
    }

    public class Animator : Component
    {
        public void Play(string stateName)
        {
        }
    }
}
