// Stand-in for the Unity engine's player loop. Not a Unity API: it is the handle the host uses to
// register scenes, load them and run frames. It sends the MonoBehaviour messages by name (private
// ones too), runs coroutines, applies Destroy at the end of the frame and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int suspended;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        public static Action<string> Output = Console.WriteLine;
        public static int frame;
        public static string loadedLevelName;

        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void Log(string text)
        {
            Output(string.Format("[{0,7:0.00}] {1}", Time.time, text));
        }

        /// <summary>Clears the scene, the loop and the clock, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            pendingOperation = null;
            loadedLevelName = null;
            frame = 0;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            GUI.labels.Clear();
        }

        /// <summary>Builds objects with no messages sent, as a scene file or prefab is read; they wake afterwards.</summary>
        public static T Build<T>(Func<T> build)
        {
            suspended++;
            try
            {
                return build();
            }
            finally
            {
                suspended--;
            }
        }

        internal static void Refresh(List<GameObject> tree)
        {
            if (suspended > 0)
            {
                return;
            }
            List<MonoBehaviour> list = tree.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in list)
            {
                if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in list)
            {
                bool live = !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
                if (!b.gameObject.activeInHierarchy)
                {
                    coroutines.RemoveAll(c => c.owner == b);
                }
                if (live != b.live)
                {
                    b.live = live;
                    Send(b, live ? "OnEnable" : "OnDisable");
                }
            }
        }

        public static object Send(Component target, string name, params object[] args)
        {
            Type type = target.GetType();
            (Type, string, int) key = (type, name, args.Length);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? string.Empty).Split('\n')[0].Trim();
            Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + at);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>One frame: Start where due, Update, coroutines, OnGUI, then destroys and scene loads.</summary>
        public static void Step()
        {
            frame++;
            // Time moves by the fixed Time.step times timeScale on every frame. Unity's deltaTime
            // follows the real frame time instead.
            Time.time += Time.deltaTime;
            // Objects made during Start get their own Start in the same frame, before any Update.
            List<MonoBehaviour> due;
            while ((due = Behaviours().FindAll(b => b.live && !b.started)).Count > 0)
            {
                foreach (MonoBehaviour b in due)
                {
                    if (b.live && !b.started)
                    {
                        b.started = true;
                        IEnumerator routine = Send(b, "Start") as IEnumerator;
                        if (routine != null)
                        {
                            StartCoroutine(b, routine);
                        }
                    }
                }
            }
            List<MonoBehaviour> list = Behaviours();
            foreach (MonoBehaviour b in list)
            {
                if (b.live && b.started)
                {
                    Send(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                // Only an unfinished AsyncOperation or an unfinished Coroutine holds a coroutine
                // back. Any other yielded value, null included, resumes it on the next frame,
                // whereas in Unity some yield instructions wait longer.
                bool waiting = (c.waitingOn is AsyncOperation && !((AsyncOperation)c.waitingOn).isDone)
                    || (c.waitingOn is Coroutine && !((Coroutine)c.waitingOn).done);
                if (!c.done && c.steppedFrame != frame && !waiting && coroutines.Contains(c))
                {
                    Advance(c);
                }
            }
            GUI.labels.Clear();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.live)
                {
                    Send(b, "OnGUI");
                }
            }
            Input.EndFrame();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> d in pendingDestroy.ToList())
            {
                if (d.Value <= Time.time)
                {
                    pendingDestroy.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadScene(scene);
                if (op != null)
                {
                    op.isDone = true;
                }
            }
        }

        internal static void RequestLoad(string scene, AsyncOperation op)
        {
            pendingScene = scene;
            pendingOperation = op;
        }

        /// <summary>Replaces the scene (objects kept by DontDestroyOnLoad stay) and sends Awake, OnEnable, OnLevelWasLoaded.</summary>
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                // Unity reports this as an error. Here it goes out through Log, with no "Error:"
                // prefix.
                Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToList())
            {
                if (!go.transform.root.gameObject.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            bool first = loadedLevelName == null;
            loadedLevelName = name;
            Log("Loaded scene " + name);
            Build(() => { scenes[index].Value(); return 0; });
            Refresh(objects.ToList());
            if (!first)
            {
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.live)
                    {
                        Send(b, "OnLevelWasLoaded", index);
                    }
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                pendingDestroy.Add(new KeyValuePair<Object, float>(obj, t > 0 ? Time.time + t : float.MinValue));
            }
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject go = obj as GameObject;
            List<Component> dying = go != null ? go.transform.Tree().SelectMany(g => g.components).ToList() : new List<Component> { (Component)obj };
            foreach (MonoBehaviour b in dying.OfType<MonoBehaviour>())
            {
                if (b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            foreach (Component c in dying)
            {
                c.destroyed = true;
                coroutines.RemoveAll(co => co.owner == c);
                c.gameObject.components.Remove(c);
            }
            if (go != null)
            {
                foreach (GameObject g in go.transform.Tree())
                {
                    g.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
            }
        }

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            // The clone is rebuilt by the source's prefabFactory, so it does not carry the
            // source's current field values or changes made at run time. Unity copies the object
            // as it stands.
            GameObject copy = Build(source.prefabFactory);
            copy.name = source.name + "(Clone)";
            Refresh(copy.transform.Tree());
            return original is Component ? copy.GetComponent(original.GetType()) : (Object)copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.steppedFrame = frame;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    c.stack.Push((IEnumerator)top.Current);
                    continue;
                }
                c.waitingOn = top.Current;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }
    }
}
