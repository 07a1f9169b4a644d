// Stand-in for the Unity engine's runtime services: Time, Input, KeyCode, Debug, Application,
// AsyncOperation, Screen, GUI and the attributes the scripts use. Build settings (mobile platform,
// development build) are host settings here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The host's fixed step per frame.</summary>
        public static float step = 0.02f;
        public static float time;
        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return step * timeScale; }
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, KeypadEnter,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>The default axes: arrows and WASD, full tilt while held.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Vertical")
            {
                return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
            }
            if (axisName == "Horizontal")
            {
                return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
            }
            return 0f;
        }

        /// <summary>Host input: the key goes down this frame and stays held until released.</summary>
        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release(KeyCode key) { held.Remove(key); }

        internal static void EndFrame() { down.Clear(); }

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
        }
    }

    public static class Debug
    {
        /// <summary>Host setting: whether this stands for a development build.</summary>
        public static bool isDebugBuild;

        public static void Log(object message) { Engine.Log(Convert.ToString(message)); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        /// <summary>Host setting: whether this stands for a build for a mobile platform.</summary>
        public static bool isMobilePlatform;
        public static bool hasQuit;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static string loadedLevelName
        {
            get { return Engine.loadedLevelName; }
        }

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.RequestLoad(name, null);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(name, op);
            return op;
        }

        /// <summary>Sends OnApplicationQuit to every running script; the host stops after the frame.</summary>
        public static void Quit()
        {
            if (hasQuit)
            {
                return;
            }
            hasQuit = true;
            Engine.Log("Application.Quit");
            foreach (GameObject go in Engine.objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c).live)
                    {
                        Engine.Send(c, "OnApplicationQuit");
                    }
                }
            }
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class GUI
    {
        /// <summary>The labels drawn in this frame's OnGUI, for the host's screen.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>The scripts import this namespace and use none of it.</summary>
    internal static class Namespace
    {
    }
}
