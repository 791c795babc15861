// Stand-in for Unity's Application, Time, Input, Debug, SystemInfo, SceneManager and Social (sign-in answers no account): plain values for a desktop editor run.
using System;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        /// <summary>
        /// This is a fixed value: it reports the Windows editor on any machine, while Unity reports
        /// the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static bool isEditor { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        // JB_DATA_PATH if set (read on every call), else ~/.local/share/JB
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("JB_DATA_PATH");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "JB");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // a load happens at the end of the frame (EngineLoop)
        public static string loadedLevelName { get { return EngineLoop.ActiveScene; } }
        public static void LoadLevel(string name) { EngineLoop.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var n = EngineLoop.SceneNameAt(index);
            return n != null ? EngineLoop.RequestLoad(n) : new AsyncOperation();
        }

        // OnApplicationQuit runs on every live MonoBehaviour; the host then exits
        public static void Quit()
        {
            // This quits even though isEditor is true, whereas Unity ignores Application.Quit in
            // the editor.
            if (EngineLoop.QuitRequested) return;
            EngineLoop.SendQuit();
            EngineLoop.QuitRequested = true;
        }
    }

    // A frame is a fixed step of game time: 1/30 s times timeScale.
    public static class Time
    {
        internal static double timeD, unscaledTimeD, fixedTimeD;
        internal static bool inFixedStep;
        static float scaledDelta, scale = 1f;

        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }
        public static float unscaledDeltaTime { get { return frameCount > 0 ? EngineLoop.FrameSeconds : 0f; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return (float)(inFixedStep ? fixedTimeD : timeD); } }
        public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            scaledDelta = EngineLoop.FrameSeconds * scale;
            timeD += scaledDelta;
            unscaledTimeD += EngineLoop.FrameSeconds;
        }

        internal static void Reset()
        {
            timeD = unscaledTimeD = fixedTimeD = 0;
            inFixedStep = false;
            scaledDelta = 0f;
            scale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    // keys pressed by the host (EngineLoop.PressKey) are down during the next frame only
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineLoop.keysThisFrame.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
        /// <summary>
        /// This draws nothing, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is the same fixed string on every machine, while Unity gives each device its own
        /// identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "local-device-0001"; } }
    }

    // Unity's social API: there is no account on these machines, so sign-in and score posts answer false.
    public static class Social
    {
        static ISocialPlatform active = new LocalSocialPlatform();
        public static ISocialPlatform Active { get { return active; } set { active = value; } }
        public static ILocalUser localUser { get { return active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { active.ReportScore(score, board, callback); }
    }

    internal sealed class LocalSocialPlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }
        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        public bool authenticated { get { return false; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { sceneName = EngineLoop.ActiveScene }; }
        public static void LoadScene(string name) { EngineLoop.RequestLoad(name); }
        public static AsyncOperation LoadSceneAsync(string name) { return EngineLoop.RequestLoad(name); }
    }
}
