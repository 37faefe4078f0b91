// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
// Nothing here renders, animates or plays sound: these components keep what they are told.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        Material _material;

        /// <summary>
        /// This renderer's own material, made on first use.
        /// </summary>
        public Material material
        {
            get { return _material ?? (_material = new Material()); }
        }
    }

    /// <summary>
    /// Keeps its parameters by name.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }

        public bool GetBool(string name) { return Get<bool>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
        public int GetInteger(string name) { return Get<int>(name); }

        T Get<T>(string name)
        {
            return parameters.TryGetValue(name, out object value) ? (T)value : default(T);
        }
    }

    /// <summary>
    /// Records the clip it was last told to play.
    /// </summary>
    public class Animation : Behaviour
    {
        string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }

    public class AudioSource : Behaviour
    {
    }

    /// <summary>
    /// A blank image, known by its name.
    /// </summary>
    public class Sprite : Object
    {
    }
}
