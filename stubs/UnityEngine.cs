// Stand-in for the part of the Unity engine that the menu calls, plus what example/ needs to drive a
// frame. It renders nothing: each GUI call adds one line to GUI.frame; loading a level, opening an
// address, quitting and playing a sound print one line each. PlayerPrefs keeps a key=value file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Only removes a game object from the list Find searches, at once, and does nothing for
        /// any other object, unlike Unity, which destroys any object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) { GameObject.all.Remove(obj as GameObject); }
    }

    public class Component : Object { public GameObject gameObject; }
    public class MonoBehaviour : Component { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("> PlayOneShot " + clip.name); }
    }
    public class Camera : Component
    {
        /// <summary>
        /// One fixed camera, unlike Unity, which looks up the enabled camera tagged MainCamera and
        /// can give null.
        /// </summary>
        public static Camera main = new Camera();
        public Color backgroundColor;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        public GameObject(string name) { this.name = name; all.Add(this); }
        /// <summary>
        /// Matches the whole name left after leading slashes and gives the latest match, unlike
        /// Unity, which reads slashes as a path through parent objects.
        /// </summary>
        public static GameObject Find(string path) { return all.LastOrDefault(g => g.name == path.TrimStart('/')); }
        /// <summary>
        /// The new component is not kept on the object, unlike Unity, where it stays attached.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { return new T { gameObject = this }; }
    }

    public static class Resources
    {
        // No assets here: what is loaded is a blank placeholder named after its path.
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static float Distance(Vector2 a, Vector2 b) { return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    // Set by example/ each frame.
    public static class Time { public static float time, deltaTime, realtimeSinceStartup; }
    public static class Screen { public static int width = 1280, height = 720; }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool bPressed, bWasPressed, bEscape;

        // example/: the input of this frame; the position is in pixels from the bottom left.
        public static void SetFrame(bool pressed, Vector3 position, bool escape)
        {
            bWasPressed = bPressed;
            bPressed = pressed;
            mousePosition = position;
            bEscape = escape;
        }
        /// <summary>
        /// The button number is ignored, as is the key in GetKeyDown: every button reads the one
        /// flag SetFrame sets, unlike Unity, which tracks each button apart.
        /// </summary>
        public static bool GetMouseButton(int button) { return bPressed; }
        public static bool GetMouseButtonDown(int button) { return bPressed && !bWasPressed; }
        public static bool GetMouseButtonUp(int button) { return !bPressed && bWasPressed; }
        public static bool GetKeyDown(KeyCode key) { return bEscape; }
    }

    public enum RuntimePlatform { WindowsPlayer, WindowsEditor, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always Android here, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // example/: the level asked for, or the quit, that ends the menu.
        public static string loadedLevelName;
        public static bool isQuitting;
        public static void LoadLevel(string name) { loadedLevelName = name; Console.WriteLine("> LoadLevel " + name); }
        public static void OpenURL(string url) { Console.WriteLine("> OpenURL " + url); }
        public static void Quit() { isQuitting = true; Console.WriteLine("> Quit"); }
    }

    public static class PlayerPrefs
    {
        static string loadedPath;
        static Dictionary<string, string> values;

        /// <summary>
        /// Rereads the file whenever PLAYERPREFS names another path and drops values set but not
        /// saved, unlike Unity, which keeps one store for the running player.
        /// </summary>
        static Dictionary<string, string> Values
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
                if (path != loadedPath)
                {
                    loadedPath = path;
                    values = new Dictionary<string, string>();
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void Save()
        {
            IEnumerable<string> lines = Values.Select(kv => kv.Key + "=" + kv.Value);
            File.WriteAllLines(loadedPath, lines);
        }
    }

    public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        // No font here: a character is half as wide as the font size, a line 1.2 times as high.
        public Vector2 CalcSize(GUIContent content) { return new Vector2(content.text.Length * fontSize * 0.5f, fontSize * 1.2f); }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    // A blank placeholder: any style asked for exists, with a blank background named after it.
    public class GUISkin : Object
    {
        Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string name)
        {
            if (!styles.TryGetValue(name, out GUIStyle style))
            {
                styles[name] = style = new GUIStyle { name = name };
                style.normal.background = new Texture2D { name = name };
            }
            return style;
        }
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = Color.white;
        // example/: what this frame drew, a line a call.
        public static List<string> frame = new List<string>();

        static void Add(string call, string style, string text, Rect r, string state = "")
        {
            string line = string.Format(CultureInfo.InvariantCulture, "{0} {1} \"{2}\" ({3:0},{4:0},{5:0},{6:0}){7}",
                                        call, style, text, r.x, r.y, r.width, r.height, state);
            frame.Add(color.ToString() == Color.white.ToString() ? line : line + " tint " + color);
        }

        // The mouse is released this frame inside the rect (GUI rects are from the top left).
        static bool Released(Rect r)
        {
            return Input.GetMouseButtonUp(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }

        public static void DrawTexture(Rect position, Texture image) { Add("DrawTexture", "-", image.name, position); }
        public static void Label(Rect position, string text, GUIStyle style) { Add("Label", style.name, text, position); }
        public static bool Button(Rect position, string text, GUIStyle style) { Add("Button", style.name, text, position); return Released(position); }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Add("Toggle", style.name, text, position, value ? " on" : " off");
            return Released(position) ? !value : value;
        }
    }
}
