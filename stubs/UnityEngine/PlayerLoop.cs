// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>
    /// The host's handle on the engine: it clears the scene, keeps prefabs out of it and runs the
    /// frames, sending the scripts their messages in Unity's order.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Component> live = new List<Component>();
        internal static bool sceneChanged = true;
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        internal static int frameCount;

        /// <summary>
        /// An empty scene at time 0, with Random seeded.
        /// </summary>
        public static void Reset(int seed)
        {
            objects.Clear();
            sceneChanged = true;
            routines.Clear();
            destroyQueue.Clear();
            touching.Clear();
            time = 0;
            frameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Reset();
            Random.InitState(seed);
        }

        /// <summary>
        /// Takes the object out of the scene: it is not found, updated or touched, only copied by
        /// Instantiate.
        /// </summary>
        public static void KeepAsPrefab(GameObject prefab)
        {
            prefab.isPrefab = true;
            sceneChanged = true;
        }

        /// <summary>
        /// The components of the objects active in the hierarchy, in creation order; gathered again
        /// only after the scene has changed.
        /// </summary>
        internal static List<Component> LiveComponents()
        {
            if (sceneChanged)
            {
                live.Clear();
                foreach (GameObject go in objects)
                {
                    if (go.activeInHierarchy)
                    {
                        live.AddRange(go.components);
                    }
                }
                sceneChanged = false;
            }
            return live;
        }

        /// <summary>
        /// One frame: time advances; Awake on every newly active script, then Start on each enabled
        /// one; trigger contacts; Update; coroutines; LateUpdate; queued Destroys.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            time += deltaTime;
            Time.time = (float)time;
            Time.deltaTime = deltaTime;

            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!script.awake)
                {
                    script.awake = true;
                    Send(script, "Awake");
                }
            }
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script.awake && !script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            SendTriggers();
            SendToRunning("Update");
            foreach (Coroutine routine in routines.ToArray())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routine.done = true;
                }
                else if (!routine.done && routine.frame < frameCount && time + 1e-6 >= routine.resumeAt)
                {
                    routine.Step();
                }
            }
            routines.RemoveAll(routine => routine.done);
            SendToRunning("LateUpdate");

            foreach (Object obj in destroyQueue)
            {
                if (obj is GameObject go && !go.isDestroyed)
                {
                    go.transform.SetParent(null, false);
                    go.MarkDestroyed();
                }
            }
            destroyQueue.Clear();
            sceneChanged |= objects.RemoveAll(go => go.isDestroyed) > 0;
        }

        static void SendToRunning(string message)
        {
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    Send(script, message);
                }
            }
        }

        /// <summary>
        /// When two boxes start to overlap and one is a trigger, every script on each object gets
        /// OnTriggerEnter with the other box.
        /// </summary>
        static void SendTriggers()
        {
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        SendTrigger(a.gameObject, b);
                        SendTrigger(b.gameObject, a);
                    }
                }
            }
            touching = now;
        }

        static void SendTrigger(GameObject go, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour script && script.awake)
                {
                    Send(script, "OnTriggerEnter", other);
                }
            }
        }

        /// <summary>
        /// Calls the script's method of that name, if it has one; what it throws is logged and the
        /// loop goes on.
        /// </summary>
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
