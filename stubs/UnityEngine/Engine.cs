// Stand-in for the Unity engine's player loop: Engine.Frame plays one frame of the scene, in the
// order Unity does (Start, Update, Invoke and coroutine steps, Destroy, scene load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const double Epsilon = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(MonoBehaviour owner, string name, double due, int frame, Action run)> tasks = new List<(MonoBehaviour, string, double, int, Action)>();
        static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        internal static double now;
        internal static string activeScene = "";
        internal static string nextScene;
        static int frame;

        public static void Frame(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            var scripts = objects.Where(o => o.activeSelf)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(s => s.enabled).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeSelf))
            {
                Call(script, "Update");
            }
            foreach (var task in tasks.Where(t => t.due <= now + Epsilon && t.frame < frame).ToList())
            {
                tasks.Remove(task);
                if (!task.owner.gameObject.destroyed)
                {
                    task.run();
                }
            }
            foreach (var pending in destroys.Where(d => d.due <= now + Epsilon).ToList())
            {
                destroys.Remove(pending);
                Remove(pending.target);
            }
            if (nextScene != null)
            {
                activeScene = nextScene;
                nextScene = null;
                // A scene load removes every object here, whereas Unity keeps objects marked
                // DontDestroyOnLoad.
                objects.ToList().ForEach(Remove);
                tasks.Clear();
                destroys.Clear();
            }
        }

        internal static void Call(MonoBehaviour script, string methodName)
        {
            var key = (script.GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
            {
                method = methods[key] = key.Item1.GetMethod(methodName, Flags, Type.EmptyTypes);
            }
            if (method != null)
            {
                Call(script, method);
            }
        }

        internal static void Call(MonoBehaviour script, MethodInfo method, params object[] args)
        {
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Schedule(MonoBehaviour owner, string name, float delay, Action run)
        {
            tasks.Add((owner, name, now + delay, frame, run));
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            tasks.RemoveAll(t => t.owner == owner && t.name == name);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yielded value other than WaitForSeconds resumes the routine on the next
                // frame here, so WaitForEndOfFrame or a nested coroutine is not awaited as Unity
                // would await it.
                var wait = routine.Current as WaitForSeconds;
                Schedule(owner, null, wait == null ? 0f : wait.seconds, () => Step(owner, routine));
            }
        }

        internal static void Destroy(GameObject target, float delay)
        {
            destroys.Add((target, now + delay));
        }

        /// <summary>
        /// Removal only marks and unlists the object and its children, whereas Unity also calls
        /// OnDisable and OnDestroy on their scripts.
        /// </summary>
        static void Remove(GameObject target)
        {
            target.destroyed = true;
            objects.Remove(target);
            foreach (var child in target.transform.Children.ToList())
            {
                Remove(child.gameObject);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.now; } }
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
