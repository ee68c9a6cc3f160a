// Stand-in for the Unity engine, not Unity: the player loop that the host steps frame by frame (Awake,
// OnEnable, Start, Update, coroutines, OnPostRender), Resources and scenes the host registers, Input,
// Screen, TouchScreenKeyboard, Application and Debug. EngineHost is the host's side: what Unity's
// editor and player do around the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly Dictionary<string, Object> sResources = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<KeyCode> sPressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
        internal static string sPendingScene;
        private static int sFrame;

        // Seconds of game time that the stepped frames have taken.
        private static float Time;

        /// <summary>True once Application.Quit() was called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Puts an asset where Resources.Load finds it; a GameObject becomes a prefab, out of the scene.</summary>
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject prefab)
            {
                RemoveFromScene(prefab);
            }
            sResources[path] = asset;
        }

        /// <summary>Names a scene that SceneManager.LoadScene builds with the given action.</summary>
        public static void RegisterScene(string name, Action build)
        {
            sScenes[name] = build;
        }

        /// <summary>The key reads as down in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            sPressed.Add(key);
        }

        public static void Step(int frames = 1, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>Steps frames until done() holds (true) or the real time runs out (false).</summary>
        public static bool RunUntil(Func<bool> done, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Frame(1f / 30f);
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Destroys every object and forgets resources, scenes, keys, time and quit.</summary>
        public static void Reset()
        {
            sObjects.ToList().ForEach(x => x.DestroyTree());
            sResources.Values.ToList().ForEach(Object.Destroy);
            sResources.Clear();
            sScenes.Clear();
            sCoroutines.Clear();
            sPressed.Clear();
            sKeysDown.Clear();
            sPendingScene = null;
            Time = 0;
            QuitRequested = false;
            TouchScreenKeyboard.visible = false;
            Screen.orientation = ScreenOrientation.Unknown;
        }

        private static void Frame(float deltaTime)
        {
            sFrame++;
            if (sPendingScene != null)
            {
                LoadScene();
            }
            sKeysDown = sPressed;
            sPressed = new HashSet<KeyCode>();
            var behaviours = sObjects.SelectMany(x => x.mComponents).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(x => x != null && x.isActiveAndEnabled && !x.mStarted))
            {
                behaviour.mStarted = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(x => x != null && x.isActiveAndEnabled && x.mStarted))
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in sCoroutines.ToList())
            {
                if (coroutine.mOwner == null)
                {
                    sCoroutines.Remove(coroutine);
                }
                else if (coroutine.mFrame < sFrame && IsReady(coroutine))
                {
                    Resume(coroutine);
                }
            }
            // Sent to every active behaviour; in Unity, OnPostRender is called only on scripts
            // attached to a camera.
            foreach (MonoBehaviour behaviour in behaviours.Where(x => x != null && x.isActiveAndEnabled))
            {
                Send(behaviour, "OnPostRender");
            }
            Time += deltaTime;
            sKeysDown.Clear();
        }

        private static void LoadScene()
        {
            string name = sPendingScene;
            sPendingScene = null;
            sObjects.Where(x => x.transform.parent == null && !x.mDontDestroy).ToList().ForEach(x => x.DestroyTree());
            sScenes[name]();
        }

        private static void RemoveFromScene(GameObject go)
        {
            sObjects.Remove(go);
            go.transform.mChildren.ForEach(x => RemoveFromScene(x.gameObject));
        }

        internal static bool HasScene(string name) => sScenes.ContainsKey(name);

        internal static Object LoadResource(string path) => sResources.TryGetValue(path, out Object asset) ? asset : null;

        // Awake once, then OnEnable, as Unity does when a component becomes active.
        internal static void Enable(Component component)
        {
            if (!component.mAwoken)
            {
                component.mAwoken = true;
                Send(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.enabled && component != null)
            {
                Send(component, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            go.mComponents.ToList().ForEach(Enable);
            foreach (Transform child in go.transform.mChildren.ToList().Where(x => x.gameObject.activeSelf))
            {
                Activate(child.gameObject);
            }
        }

        // Unity calls its message methods by name, private ones too, the nearest in the class hierarchy.
        internal static void Send(Component component, string message)
        {
            Type type = component.GetType();
            if (!sMessages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                  BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                sMessages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine() { mOwner = owner, mRoutine = routine };
            sCoroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        private static bool IsReady(Coroutine coroutine)
        {
            switch (coroutine.mWait)
            {
                case Coroutine other:
                    return other.mDone;
                case WaitForSeconds wait:
                    return Time >= coroutine.mResumeAt;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        private static void Resume(Coroutine coroutine)
        {
            bool more = false;
            try
            {
                more = coroutine.mRoutine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more)
            {
                coroutine.mDone = true;
                sCoroutines.Remove(coroutine);
                return;
            }
            coroutine.mFrame = sFrame;
            coroutine.mWait = coroutine.mRoutine.Current;
            if (coroutine.mWait is WaitForSeconds wait)
            {
                coroutine.mResumeAt = Time + wait.mSeconds;
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal object mWait;
        internal float mResumeAt;
        internal int mFrame;
        internal bool mDone;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    public class AsyncOperation
    {
        private readonly Func<bool> mIsDone;

        internal AsyncOperation(Func<bool> isDone)
        {
            mIsDone = isDone;
        }

        public bool isDone => mIsDone();
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return EngineHost.LoadResource(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.sKeysDown.Contains(key);
    }

    public enum ScreenOrientation
    {
        Unknown,
        Portrait
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; }
    }

    public static class TouchScreenKeyboard
    {
        /// <summary>Whether the touch keyboard is up; the host sets it.</summary>
        public static bool visible { get; set; }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[Error] " + message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>As in Unity, the scene loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (EngineHost.HasScene(sceneName))
            {
                EngineHost.sPendingScene = sceneName;
            }
            else
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered");
            }
        }
    }
}
