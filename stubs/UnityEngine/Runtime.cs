// Stand-in for the Unity engine (UnityEngine): Time, Input, Application, Debug, SceneManager,
// PlayerPrefs (kept in a file), WWW (a real HTTP GET), the coroutine yield instructions and the
// inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>Caps one frame's step, as Unity's maximumDeltaTime setting does (a third of a second by default).</summary>
        public static float maximumDeltaTime = 1f / 3;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static KeyCode? pressed;

        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => pressed = key;

        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Application
    {
        /// <summary>Set by the host, as the build settings would.</summary>
        public static string identifier { get; set; }

        /// <summary>There is no browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        private static string path = "playerprefs.txt";
        private static Dictionary<string, int> values;

        /// <summary>The file the values are kept in; the host sets it.</summary>
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                values = null;
            }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                        foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2))
                            values[pair[0]] = int.Parse(pair[1]);
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    /// <summary>A GET through .NET's HttpClient, which follows the http_proxy setting.</summary>
    public class WWW : IDisposable
    {
        private readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<byte[]> request;
        private Texture2D _texture;

        public WWW(string url)
        {
            request = client.GetByteArrayAsync(url);
        }

        public void Dispose() => client.Dispose();

        public bool isDone => request.IsCompleted;

        public string error
        {
            get
            {
                if (!request.IsCompleted || request.Status == TaskStatus.RanToCompletion)
                    return null;
                return request.IsCanceled ? "timed out" : request.Exception.InnerException.Message;
            }
        }

        public Texture2D texture => _texture ?? (_texture = new Texture2D(request.Result));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
