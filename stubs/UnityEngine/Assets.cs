// Stand-in for the Unity engine's assets and their components: Resources, PlayerPrefs, TextAsset,
// Texture, Renderer, Material, Camera, AudioSource, AudioClip and UnityEngine.Audio.AudioMixer.
// PlayerPrefs are kept in a file the host names; Resources reads the Resources folder beside the
// program and the prefabs the host registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string property, float value) { floats[property] = value; }
    }

    public class Renderer : Component
    {
        Material instance;

        public Material material
        {
            // The first read makes a new empty Material named after this object, whereas Unity
            // copies the shared material and names the copy after that material.
            get { return instance ?? (instance = new Material { name = name + " (Instance)" }); }
        }
    }

    public class Camera : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length;

        /// <summary>
        /// Channels and stream are ignored and no samples are kept, only the length in seconds.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float startedAt = float.NaN;

        /// <summary>Playing from Play until its clip's length has passed.</summary>
        public bool isPlaying
        {
            get { return clip != null && Time.time - startedAt < clip.length; }
        }

        public void Play()
        {
            startedAt = Time.time;
            Engine.Log("Sound " + name);
        }
    }

    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Host: a prefab is built by its factory, once for the asset and once per Instantiate.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> factory)
        {
            prefabs[path] = factory;
            loaded.Remove(path);
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset))
            {
                asset = Read(path);
                if (asset == null)
                {
                    return null;
                }
                loaded[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static Object Read(string path)
        {
            string name = Path.GetFileName(path);
            Func<GameObject> factory;
            if (prefabs.TryGetValue(path, out factory))
            {
                GameObject asset = Engine.Build(factory);
                foreach (GameObject go in asset.transform.Tree())
                {
                    go.isAsset = true;
                    Engine.objects.Remove(go);
                }
                asset.prefabFactory = factory;
                asset.name = name;
                return asset;
            }
            string dir = Path.Combine(root, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
            if (file == null)
            {
                return null;
            }
            // Only .png and .jpg give a Texture, which holds no pixels; any other file, other
            // image types included, gives a TextAsset of its text.
            if (file.EndsWith(".png") || file.EndsWith(".jpg"))
            {
                return new Texture { name = name };
            }
            return new TextAsset { name = name, text = File.ReadAllText(file) };
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> values = new Dictionary<string, string[]>();
        static string file;

        /// <summary>Host: the file the prefs are kept in; what it holds is read at once.</summary>
        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values = file != null && File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
                    : new Dictionary<string, string[]>();
            }
        }

        static string Get(string key, string type)
        {
            string[] v;
            return values.TryGetValue(key, out v) && v[0] == type ? v[1] : null;
        }

        static void Set(string key, string type, string value)
        {
            values[key] = new[] { type, value };
            // Each set writes the file at once, unlike Unity, which writes to disk on Save or when
            // the application quits.
            Save();
        }

        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(values));
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "int");
            return v == null ? defaultValue : int.Parse(v);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, "float");
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "string") ?? defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value); }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            // Any name is kept and true is returned, unlike Unity, which gives false for a name
            // that is not an exposed parameter.
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}
