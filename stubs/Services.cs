// Stand-in for Unity's services and plain components: Time, Input, Debug, Application, Screen,
// PlayerPrefs (a JSON file), JsonUtility (System.Text.Json), Resources (text files beside the
// program, blank placeholder art, prefabs from registered builders), shaders and materials,
// renderers, particles, sound, animator, camera, rigidbody and collider. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only six keys exist here, and their underlying numbers are not Unity's, so a key stored as
    /// an int does not carry over.
    /// </summary>
    public enum KeyCode { Escape, Q, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keys_down.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.keys_held.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log("[log] " + message); }
        public static void LogWarning(object message) { Engine.Log("[warning] " + message); }
        public static void LogError(object message) { Engine.Log("[error] " + message); }
    }

    public static class Application
    {
        // GAME_DATA_PATH names the folder; by default it lies in the user's local data folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "quiz-board-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static void Quit()
        {
            Engine.Log("[application] quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// There is always exactly one 1024 by 768 mode here, and SetResolution changes nothing. In
        /// Unity, the modes come from the display and SetResolution resizes the window.
        /// </summary>
        public static Resolution[] resolutions { get { return new[] { new Resolution { width = 1024, height = 768 } }; } }
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt rewrites the whole file. Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// These options write and read public fields and public properties. Unity's JsonUtility
        /// ignores properties and also includes private fields marked SerializeField.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            string key = typeof(T).Name + ":" + path;
            if (!assets.TryGetValue(key, out asset))
            {
                // A Texture2D, Sprite or AudioClip loaded by any path gives a blank object here.
                // Unity gives null when no asset lies at that path.
                asset = Find(typeof(T), path);
                if (asset != null) asset.name = path.Substring(path.LastIndexOf('/') + 1);
                assets[key] = asset;
            }
            return asset as T;
        }

        static Object Find(Type type, string path)
        {
            Func<GameObject> builder;
            if (Engine.prefabs.TryGetValue(path, out builder) && type.IsAssignableFrom(typeof(GameObject)))
                return new GameObject(path, builder);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(folder)
                    ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
            }
            // Art is not part of the project: a blank placeholder stands in for it.
            if (type == typeof(Texture2D)) return new Texture2D(64, 48);
            if (type == typeof(Sprite) || type == typeof(AudioClip)) return (Object)Activator.CreateInstance(type);
            return null;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Reads a file:// address; the game only takes this path when a folder is an address.
    public class WWW
    {
        readonly string url;
        public WWW(string url) { this.url = url; }
        public string text { get { return File.ReadAllText(new Uri(url).LocalPath); } }
        public void LoadImageIntoTexture(Texture2D texture) { }
        public void Dispose() { }
    }

    public class Shader : Object
    {
        static readonly List<string> properties = new List<string>();

        public static Shader Find(string name)
        {
            return Engine.shaders.Contains(name) ? new Shader { name = name } : null;
        }

        public static int PropertyToID(string name)
        {
            if (!properties.Contains(name)) properties.Add(name);
            return properties.IndexOf(name);
        }

        internal static string PropertyName(int id) { return properties[id]; }
    }

    public class Material : Object
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader { get; private set; }

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
        public Material(Material source) : this(source.shader)
        {
            name = source.name;
            foreach (var pair in source.floats) floats[pair.Key] = pair.Value;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.PropertyName(nameID), value); }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    // Counts as alive for a second after it plays; it plays when its object becomes active.
    public class ParticleSystem : Component
    {
        internal float played_at = float.MinValue;
        public const float Duration = 1f;

        public void Play() { played_at = Time.time; }
        public bool IsAlive(bool withChildren) { return Time.time - played_at < Duration; }
        internal override void Activated() { Play(); }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Pause or Stop is called, and no sound is produced. In Unity,
        /// isPlaying turns false on its own when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Log(string.Format("[sound] {0} at volume {1:0.##}", clip == null ? "(none)" : clip.name, volume));
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    // Keeps the triggers it was given; its state stays where the scene set it.
    public class Animator : Behaviour
    {
        public string state = "Idle";
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class Camera : Behaviour
    {
        public float aspect { get; set; } = 4f / 3f;
        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            // Unity picks the first enabled camera tagged MainCamera. This stub ignores tags and
            // takes the first enabled camera among active objects, in hierarchy order.
            get { return Engine.ActiveObjects().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    // Only adds torque to the angular velocity over time, capped by maxAngularVelocity.
    public class Rigidbody : Component
    {
        public float maxAngularVelocity { get; set; } = 7f;
        public Vector3 angularVelocity { get; set; }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The mode is ignored, and the torque is added as a plain acceleration in its own
            // axes. Nothing applies drag to the angular velocity or turns the transform by it, as
            // Unity's physics does.
            Vector3 v = angularVelocity + torque * Time.deltaTime;
            if (v.magnitude > maxAngularVelocity) v = v * (maxAngularVelocity / v.magnitude);
            angularVelocity = v;
        }
    }

    public class Collider2D : Behaviour { }
}
