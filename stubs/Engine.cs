// Stand-in for the Unity engine: time, input, camera, screen and cursor, 2D bodies and circle
// colliders, renderers and art, resources, GUI labels, logging, the application, JSON, yield
// instructions and attributes, as src/ calls them.
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>Whatever the host last set: axes by name, buttons held, buttons pressed this frame, the mouse.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>
        /// Settable so the host can move it, starting at the screen centre (960, 540). Unity's
        /// Input.mousePosition is read-only and follows the real pointer.
        /// </summary>
        public static Vector3 mousePosition { get; set; } = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButton(string buttonName) => held.Contains(buttonName) || pressed.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Presses the button for the next frame.</summary>
        public static void PressButton(string buttonName) => pressed.Add(buttonName);

        internal static void EndFrame() => pressed.Clear();

        internal static void Clear()
        {
            axes.Clear();
            held.Clear();
            pressed.Clear();
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed defaults that anything may set; in Unity, Screen.width and height are read-only
        /// and report the actual window.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum CursorLockMode { None, Locked, Confined }
    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;

        /// <summary>The cursor's image, as the host shows it.</summary>
        public static Texture2D texture { get; internal set; }

        /// <summary>
        /// Only the texture is kept; hotspot and cursorMode are ignored, where Unity uses both.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    /// <summary>An orthographic camera: its x,y is the screen's centre, Screen.height pixels span 2 * orthographicSize units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Component component in Host.components)
                    if (component is Camera camera && camera && camera.enabled && camera.gameObject.activeInHierarchy && camera.tag == "MainCamera")
                        return camera;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2 * orthographicSize);
            Vector3 offset = position - transform.position;
            return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, offset.z);
        }
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>A body of mass 1 with no gravity: each physics step moves it by velocity * deltaTime.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    /// <summary>A circle trigger: its radius and offset are set by the scene and scaled by the object's scale.</summary>
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Unity's Collider2D has no radius field, since radius belongs to CircleCollider2D; here
        /// every Collider2D is a circle.
        /// </summary>
        public float radius = 0.5f;
        public Vector2 offset;

        internal float Radius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        internal Vector3 Centre => transform.position + transform.rotation * (Vector3)(offset * (Vector2)transform.lossyScale);
    }

    public class Collision
    {
    }

    public class Sprite : Object
    {
        /// <summary>A blank placeholder sprite named after what it shows.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class Texture2D : Object
    {
        public Texture2D(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class Resources
    {
        /// <summary>Finds a file of that name in the Resources folder that ships with the game.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder))
                return null;
            // Returns a Texture2D named after the first matching file, whatever that file holds,
            // where Unity loads the asset from the built game as its stored type.
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
                return new Texture2D(Path.GetFileNameWithoutExtension(file));
            return null;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// The position is ignored and the text only collected for the host, where Unity draws the
        /// label inside that rectangle.
        /// </summary>
        public static void Label(Rect position, string text) => Host.Labels.Add(text);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>A folder on this machine; the environment variable PERSISTENT_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "wave-survival");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    /// <summary>Hands on to System.Text.Json over the serialized fields.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            var json = new JsonObject();
            foreach (FieldInfo field in Serialization.Fields(obj.GetType()))
                json[field.Name] = JsonSerializer.SerializeToNode(field.GetValue(obj), field.FieldType, options);
            return json.ToJsonString();
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            try
            {
                using JsonDocument document = JsonDocument.Parse(json);
                foreach (FieldInfo field in Serialization.Fields(objectToOverwrite.GetType()))
                    if (document.RootElement.TryGetProperty(field.Name, out JsonElement value))
                        field.SetValue(objectToOverwrite, value.Deserialize(field.FieldType, options));
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal double due;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        internal double due;

        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
