// Stand-in for the Unity engine, not a rebuild: the log, the paths and Resources, the screen, the
// pointer and the camera. The host sets the paths, the screen size and the pointer.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static string dataPath { get; set; }
        public static string persistentDataPath { get; set; }

        internal static void Log(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            logMessageReceived?.Invoke(text, new System.Diagnostics.StackTrace(2, true).ToString(), type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Log(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Application.Log(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Application.Log(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Application.Log(LogType.Exception, exception);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Application.Log(LogType.Warning, string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Application.Log(LogType.Error, string.Format(format, args));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    // 从 <dataPath>/Resources 下按去掉最后扩展名的路径读取
    public static class Resources
    {
        public static Object Load(string path)
        {
            // Only <dataPath>/Resources is searched, while Unity searches every Resources folder
            // of the project.
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)) : null;
            if (file == null)
            {
                return null;
            }
            string name = Path.GetFileName(path);
            switch (Path.GetExtension(file))
            {
                case ".png":
                    Texture2D texture = new Texture2D(2, 2) { name = name };
                    texture.LoadImage(File.ReadAllBytes(file));
                    return texture;
                case ".prefab":
                    // A prefab gives an empty node with a RectTransform and the asset's name, not
                    // the saved hierarchy.
                    return GameObject.CreateAsset(name);
                default:
                    return new TextAsset(File.ReadAllText(file)) { name = name };
            }
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            if (asset is Texture2D texture && typeof(T) == typeof(Sprite))
            {
                asset = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            return asset as T;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        /// <summary>
        /// The fullscreen flag is ignored and the size changes at once, while Unity switches
        /// resolution when the frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Input
    {
        /// <summary>
        /// This is settable so the host can place the pointer; in Unity the property is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
    }

    // 屏幕中心对着相机的位置 一个世界单位为一个像素
    public class Camera : Component
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position - transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? (Vector3)screenPoint : (Vector3)screenPoint - cam.WorldToScreenPoint(new Vector3(0, 0, 0));
            localPoint = world - rect.position;
            return true;
        }
    }

    public class Canvas : Component
    {
        public int sortingOrder { get; set; }
    }

    public class Animator : Component
    {
    }
}
