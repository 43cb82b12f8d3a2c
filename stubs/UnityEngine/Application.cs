// Stand-in for the Unity engine (UnityEngine): Application (scene loading, recorded URLs and Quit), Screen, Time, Debug. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        static readonly List<string> urls = new List<string>();
        public static List<string> OpenedURLs { get { return urls; } }
        public static bool QuitRequested { get; private set; }
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get { return Engine.sceneOrder.IndexOf(loadedLevelName); } }
        public static int levelCount { get { return Engine.sceneOrder.Count; } }
        /// <summary>
        /// Fixed here; Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// These three are fixed false here; Unity gives true in the editor, on mobile devices and
        /// while a level loads.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isLoadingLevel { get { return false; } }
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string version = "1.0";
        /// <summary>
        /// Both paths give the program's base folder here; Unity gives a per-user data folder and
        /// the player's data folder.
        /// </summary>
        public static string persistentDataPath { get { return AppContext.BaseDirectory; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;

        internal static void Reset() { urls.Clear(); QuitRequested = false; targetFrameRate = -1; loadedLevelName = ""; systemLanguage = SystemLanguage.English; }

        public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
        public static void LoadLevel(int index) { Engine.QueueLoad(NameOf(index), false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(name, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.QueueLoad(NameOf(index), false); }
        public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.QueueLoad(name, true); }
        static string NameOf(int i) { return i >= 0 && i < Engine.sceneOrder.Count ? Engine.sceneOrder[i] : null; }

        /// <summary>
        /// OpenURL and Quit only record the request here; Unity opens the URL and closes the
        /// player.
        /// </summary>
        public static void OpenURL(string url) { urls.Add(url); }
        public static void Quit() { QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static float dpi = 326f;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
        public static int sleepTimeout = -2;
        static Screen() { Reset(); }
        internal static void Reset() { width = 1136; height = 640; orientation = ScreenOrientation.LandscapeLeft; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Time
    {
        static float _delta, _unscaledDelta;
        internal static bool inFixedStep;
        internal static float levelLoadTime;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get; internal set; }
        public static float maximumDeltaTime = 0.333f;
        /// <summary>
        /// A fixed step, not measured time as in Unity: 1/60 s, or 1/targetFrameRate when that is
        /// positive, times timeScale.
        /// </summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : _delta; } }
        public static float unscaledDeltaTime { get { return _unscaledDelta; } }
        public static float smoothDeltaTime { get { return _delta; } }
        internal static float frameDuration { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }
        internal static void BeginFrame()
        {
            _unscaledDelta = frameDuration;
            _delta = _unscaledDelta * timeScale;
            frameCount++;
            time += _delta;
            unscaledTime += _unscaledDelta;
        }
        internal static void Reset() { _delta = _unscaledDelta = 0; time = unscaledTime = fixedTime = levelLoadTime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; inFixedStep = false; }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        static string S(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Engine.Log.Add(S(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Engine.Log.Add("Warning: " + S(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Engine.Log.Add("Error: " + S(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { Engine.LogException(e); }
        /// <summary>
        /// Empty here; Unity draws lines in the scene view, and Break pauses the editor.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c, float t) { }
        public static void Break() { }
    }
}
