// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool isGone { get { return gameObject.isDestroyed; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: the player loop sends it Awake, Start, Update, LateUpdate and OnTriggerEnter by
    /// name, public or private.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.awake = false;
            copy.started = false;
            return copy;
        }

        /// <summary>
        /// Runs the named method of this script, with the value as its argument if one is given, at
        /// once up to its first yield; the player loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var routine = new Coroutine(this, (IEnumerator)method.Invoke(this, value == null ? null : new[] { value })) { methodName = methodName };
            PlayerLoop.routines.Add(routine);
            routine.Step();
            return routine;
        }

        /// <summary>
        /// Ends every coroutine of this script that was started by that name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            PlayerLoop.routines.FindAll(r => r.owner == this && r.methodName == methodName).ForEach(r => r.done = true);
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal string methodName;
        readonly IEnumerator routine;
        internal bool done;
        internal int frame;
        internal double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                done = true;
            }
            frame = PlayerLoop.frameCount;
            var wait = done ? null : routine.Current as WaitForSeconds;
            resumeAt = PlayerLoop.time + (wait == null ? 0 : wait.seconds);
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
}
