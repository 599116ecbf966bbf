// Stand-in for Unity's platform services (Time, Input, Screen, PlayerPrefs, QualitySettings,
// SystemInfo, Application, Social, Debug, Random, WWW), not the engine: only the members the
// scripts call. Input, Screen and Application.internetReachability are set by the host.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Z }

    // The host sets these for a frame; touches, button presses and releases and keys pressed last
    // one frame. Axes and the device's tilt hold until the host changes them.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition, acceleration;
        public static bool mouseButtonDown, mouseButtonUp;
        public static List<string> keysHeld = new List<string>(), keysDown = new List<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount { get { return touches.Length; } }
        /// <summary>
        /// Unity also reports buttons 1 and 2; here any button other than 0 always reads false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
        public static bool GetKey(string name) { return keysHeld.Contains(name); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key.ToString().ToLower()); }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity writes PlayerPrefs to disk so they outlast the process; here they live only in
        /// this dictionary for the life of the process.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// Unity returns an identifier derived from the hardware; this stub gives the machine's
        /// name.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        static NetworkReachability? reachability;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        // From the machine's network state unless the host has set it.
        public static NetworkReachability internetReachability
        {
            get { return reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); }
            set { reachability = value; }
        }

        // There is no store here to vouch for the build: the check always refuses.
        public static bool genuineCheckAvailable { get { return true; } }
        public static bool genuine { get { return false; } }
    }

    public class LocalUser
    {
        public string id = "";
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// Unity's float Range includes max; NextDouble is always below 1, so this one never
        /// returns max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
    }

    // Posts the form for real; the proxy comes from the environment (HTTP_PROXY).
    public class WWW
    {
        static HttpClient client = new HttpClient();
        Task<HttpResponseMessage> request;

        public WWW(string url, WWWForm form)
        {
            request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        public bool isDone { get { return request.IsCompleted; } }

        public string error
        {
            get
            {
                if (request.IsFaulted) return request.Exception.InnerException.Message;
                return request.IsCompleted && !request.Result.IsSuccessStatusCode ? request.Result.StatusCode.ToString() : null;
            }
        }
    }
}
