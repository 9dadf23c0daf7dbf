// Stand-in for Unity's player loop (not Unity API): the host steps frames with simulated time,
// presses keys and reads whether work is pending. Also stands in for UnityEngine.SceneManagement,
// Time, Input, Application, Screen and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> loads = new List<(string, LoadSceneMode, AsyncOperation)>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static bool QuitAsked { get; internal set; }

        /// <summary>
        /// Root objects in creation order, kept ones included.
        /// </summary>
        internal static IEnumerable<GameObject> Roots => objects.Where(o => !o.destroyed && o.transform.parent == null).ToList();

        /// <summary>
        /// Whether a load, a Start, a coroutine, a tween, a key or a destroy still waits for a frame.
        /// </summary>
        public static bool Pending =>
            loads.Count > 0 || pressed.Count > 0 || destroyQueue.Count > 0 || coroutines.Any(c => !c.done)
            || startQueue.Any(b => !b.destroyed && b.isActiveAndEnabled) || DG.Tweening.DOTween.Pending;

        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>
        /// One frame: time, scene loads, Starts, Update, coroutines, tweens, LateUpdate, destroys.
        /// </summary>
        public static void Step(float seconds = 1f / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            keysDown = new HashSet<KeyCode>(pressed);
            pressed.Clear();

            foreach (var load in loads.ToList())
            {
                loads.Remove(load);
                SceneManager.Load(load.name, load.mode);
                load.operation.isDone = true;
            }

            foreach (MonoBehaviour behaviour in startQueue.ToList())
            {
                if (behaviour.destroyed)
                {
                    startQueue.Remove(behaviour);
                }
                else if (behaviour.isActiveAndEnabled)
                {
                    startQueue.Remove(behaviour);
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }

            CallAll("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.done || coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.done = true;
                }
                else if (coroutine.frame < Time.frameCount && coroutine.Ready)
                {
                    coroutine.Advance();
                }
            }

            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Update(Time.deltaTime, seconds);
            CallAll("LateUpdate");
            foreach (Object obj in destroyQueue.ToList())
            {
                destroyQueue.Remove(obj);
                DestroyNow(obj);
            }
        }

        /// <summary>
        /// Clears every object, queue, time, key, PlayerPrefs cache and the game's static instances,
        /// as a fresh start of the player would.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            startQueue.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            loads.Clear();
            pressed.Clear();
            keysDown.Clear();
            QuitAsked = false;
            Time.Reset();
            Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
            PlayerPrefs.Unload();
            SceneManager.Reset();
            DG.Tweening.DOTween.Clear();
            Random.InitState(Environment.TickCount);
            foreach (Type type in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a != typeof(Engine).Assembly).SelectMany(SafeTypes))
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (typeof(Object).IsAssignableFrom(field.FieldType) && !field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, null);
                    }
                }
            }
        }

        private static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static void CallAll(string method)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }

                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.started && behaviour.enabled && !behaviour.destroyed && go.activeInHierarchy)
                    {
                        Call(behaviour, method);
                    }
                }
            }
        }

        internal static object Call(MonoBehaviour behaviour, string name)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }

                methods[(type, name)] = method;
            }

            try
            {
                return method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Wake(Component component)
        {
            if (!(component is MonoBehaviour behaviour) || behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }

            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
                startQueue.Add(behaviour);
            }

            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Enable(behaviour);
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.onEnabled)
            {
                behaviour.onEnabled = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.onEnabled)
            {
                behaviour.onEnabled = false;
                Call(behaviour, "OnDisable");
            }
        }

        /// <summary>
        /// Awake and OnEnable on activation, component by component in hierarchy order; OnDisable
        /// on deactivation.
        /// </summary>
        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive == now)
            {
                return;
            }

            foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (now)
                {
                    Wake(behaviour);
                }
                else if (!behaviour.gameObject.activeInHierarchy)
                {
                    Disable(behaviour);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }

            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }

                foreach (Component component in go.components.ToList())
                {
                    DestroyNow(component);
                }

                go.transform.parentTransform?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }

            if (obj is MonoBehaviour behaviour)
            {
                Disable(behaviour);
                if (behaviour.awoken)
                {
                    Call(behaviour, "OnDestroy");
                }
            }

            obj.destroyed = true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    /// <summary>
    /// Holds only four keys, though their values match Unity's KeyCode.
    /// </summary>
    public enum KeyCode
    {
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52
    }

    public static class Input
    {
        /// <summary>
        /// True in the frame after the host pressed the key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// Only sets QuitAsked for the host to read, while Unity's Application.Quit shuts the
        /// player down and is ignored in the Editor.
        /// </summary>
        public static void Quit() => Engine.QuitAsked = true;
    }

    public enum FullScreenMode
    {
        FullScreenWindow,
        Windowed
    }

    public static class Screen
    {
        /// <summary>
        /// Setting this only switches the reported width and height; in Unity it changes the real
        /// window mode.
        /// </summary>
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        /// <summary>
        /// Width and height are fixed by mode, 1920 by 1080 or 1280 by 720, unlike Unity, which
        /// reports the actual window or display size.
        /// </summary>
        public static int width => fullScreenMode == FullScreenMode.Windowed ? 1280 : 1920;
        public static int height => fullScreenMode == FullScreenMode.Windowed ? 720 : 1080;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, while Unity sends log messages to its Console and log file.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Warnings and errors are marked only by a text prefix here.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// Carries only a name, while Unity's Scene also has members such as buildIndex, isLoaded and
    /// GetRootGameObjects.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Raised once a scene is loaded; the host builds that scene's objects here.
        /// </summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Done in the next frame; Single first destroys every root object not kept by
        /// DontDestroyOnLoad.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // Any name is accepted and queued without a build-settings check, while Unity logs an
            // error and returns null for a scene it cannot find.
            var operation = new AsyncOperation();
            Engine.loads.Add((sceneName, mode, operation));
            return operation;
        }

        internal static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Engine.Roots.Where(r => !r.dontDestroy))
                {
                    Engine.DestroyNow(root);
                }
            }

            sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
        }

        internal static void Reset() => sceneLoaded = null;
    }
}
