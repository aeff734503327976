// Stand-in for Unity's static services: Application, Time, Input, Screen, Debug, PlayerPrefs and
// Resources, and the yield instructions the coroutines wait on. Log lines go to standard error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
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

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Nothing in this stub paces frames by targetFrameRate: each frame is as long as the frame
        /// time the host passes in, unlike Unity, which uses this value to set the frame rate.
        /// </summary>
        public static int targetFrameRate = -1;

        /// <summary>
        /// Reachability is a plain field that keeps whatever is assigned to it, unlike Unity, which
        /// reports the device's actual network state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// From the UNITY_PERSISTENT_DATA_PATH environment variable, else a folder beside the
        /// assemblies; it exists once asked for, as on a device.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppContext.BaseDirectory, "save", "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The scene loads at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Host.RequestLoad(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Host.RequestLoad(name);
        }

        public static void OpenURL(string url)
        {
            // The URL is only logged, unlike Unity, which opens it in the system browser.
            Debug.Log("Application.OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerPrefs.Save();
            // Only a flag is set and the process keeps running, unlike Unity, which shuts the
            // player down.
            Host.quitRequested = true;
        }

        internal static void Logged(string condition, string stackTrace, LogType type)
        {
            LogCallback callback = logMessageReceived;
            if (callback != null)
                callback(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Always true here, unlike Unity, where it is false in a non-development player build.
            get { return true; }
        }

        static void Write(LogType type, string message, string stackTrace)
        {
            Console.Error.WriteLine("[" + type + "] " + message + (stackTrace.Length > 0 ? "\n" + stackTrace : string.Empty));
            Application.Logged(message, stackTrace, type);
        }

        public static void Log(object message)
        {
            Write(LogType.Log, Convert.ToString(message, CultureInfo.InvariantCulture), string.Empty);
        }

        /// <summary>
        /// The context object is ignored in this stub, unlike Unity, which links the log entry to
        /// that object in the editor.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, Convert.ToString(message, CultureInfo.InvariantCulture), string.Empty);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, Convert.ToString(message, CultureInfo.InvariantCulture), string.Empty);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float frameTime)
        {
            deltaTime = frameTime * timeScale;
            smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = 0f;
            smoothDeltaTime = 0f;
            time = 0f;
            frameCount = 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed until code assigns these fields, unlike Unity, which reports
        /// the real display size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        K = 107
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Touches and key downs that the host queues hold for one frame.
    /// </summary>
    public static class Input
    {
        static readonly List<Touch> queuedTouches = new List<Touch>();
        static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        internal static void Queue(Touch touch)
        {
            touch.fingerId = queuedTouches.Count;
            queuedTouches.Add(touch);
        }

        internal static void QueueKey(KeyCode key)
        {
            queuedKeys.Add(key);
        }

        internal static void BeginFrame()
        {
            touches = queuedTouches.ToArray();
            keys = new HashSet<KeyCode>(queuedKeys);
            queuedTouches.Clear();
            queuedKeys.Clear();
        }

        internal static void EndFrame()
        {
            touches = new Touch[0];
            keys.Clear();
        }

        internal static void Clear()
        {
            queuedTouches.Clear();
            queuedKeys.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Kept in a file under persistentDataPath, read on first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] cells = line.Split('\t');
                            if (cells.Length != 3)
                                continue;
                            if (cells[0] == "i")
                                values[cells[1]] = int.Parse(cells[2], CultureInfo.InvariantCulture);
                            else
                                values[cells[1]] = cells[2];
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(pair =>
                (pair.Value is int ? "i" : "s") + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>
    /// Loads from the Resources folder beside the assemblies: a .mat file as a Material, any other
    /// file as a TextAsset; the path leaves out the extension, as in Unity.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(folder))
                return null;
            string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
            if (file == null)
                return null;
            Object asset;
            if (Path.GetExtension(file) == ".mat")
                asset = new Material();
            else
                asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileName(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] content;

        public TextAsset(string text)
        {
            content = System.Text.Encoding.UTF8.GetBytes(text);
        }

        internal TextAsset(byte[] bytes)
        {
            content = bytes;
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(content); }
        }

        public byte[] bytes
        {
            get { return content; }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        public float progress
        {
            // Progress is fixed at 0.9 until the load finishes, unlike Unity, where it rises from
            // 0 as the scene loads.
            get { return isDone ? 1f : 0.9f; }
        }

        internal void Finish()
        {
            isDone = true;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }
}
