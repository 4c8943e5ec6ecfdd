/*
 * Stands in for Unity's engine services, headless: time, input that the host feeds, the camera,
 * the log, loaded assets, the line renderer and the layers. Written from the calls in src/.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /** The clock of the frame loop. */
    public static class Time
    {
        /// <summary>Seconds that one FixedUpdate pass stands for.</summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>At zero FixedUpdate and physics stop; Update goes on.</summary>
        public static float timeScale { get; set; } = 1;
    }

    /** The keys that src/ reads. */
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        I = 105
    }

    /** Input of the frame; presses last one frame, held axes until changed. */
    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<int> _mouseButtons = new HashSet<int>();
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        /// <summary>The mouse on the screen, whose origin is the screen's centre.</summary>
        public static Vector3 mousePosition { get; set; }

        public static float GetAxisRaw(string axisName) => _axes.GetValueOrDefault(axisName);
        public static bool GetMouseButtonDown(int button) => _mouseButtons.Contains(button);
        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key);

        /// <summary>Holds an axis at the value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;

        /// <summary>Presses a mouse button for the next frame.</summary>
        public static void PressMouseButton(int button) => _mouseButtons.Add(button);

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) => _keys.Add(key);

        internal static void EndFrame(bool all)
        {
            _mouseButtons.Clear();
            _keys.Clear();
            if (all)
            {
                _axes.Clear();
                mousePosition = Vector3.zero;
            }
        }
    }

    /** A camera whose screen maps one to one onto the world in front of it. */
    public class Camera : MonoBehaviour
    {
        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>The ray along +z from the camera through the world point under the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
    }

    /** The log. */
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /** Assets that the host registers by path, as a Resources folder holds them. */
    public static class Resources
    {
        private static readonly List<(string path, Object asset)> _assets = new List<(string, Object)>();

        public static T Load<T>(string path) where T : Object => _assets.Where(a => a.path == path).Select(a => a.asset).OfType<T>().FirstOrDefault();

        /// <summary>Every asset of the type in the folder and below it; "" is the whole of Resources.</summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            _assets.Where(a => path == "" || a.path.StartsWith(path + "/")).Select(a => a.asset).OfType<T>().ToArray();

        /// <summary>Registers an asset under its path.</summary>
        public static void Add(string path, Object asset) => _assets.Add((path, asset));

        internal static void Clear() => _assets.Clear();
    }

    /** Draws a line through its positions. */
    public class LineRenderer : Component
    {
        private readonly Vector3[] _positions = new Vector3[2];

        public float widthMultiplier { get; set; } = 1;

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];
    }

    /** Layer names: Unity's built-in ones and the project's, read from ProjectSettings/Layers.txt. */
    public static class LayerMask
    {
        private static readonly string[] _names = LoadNames();

        private static string[] LoadNames()
        {
            var names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            var file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt");
            foreach (var line in File.Exists(file) ? File.ReadAllLines(file) : Array.Empty<string>())
            {
                var parts = line.Split(' ', 2);
                names[int.Parse(parts[0])] = parts[1].Trim();
            }
            return names;
        }

        /// <summary>The layer's number, or -1 for a name that is not a layer.</summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(_names, layerName);

        /// <summary>The mask with a bit for each named layer.</summary>
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Sum(l => 1 << l);
    }
}
