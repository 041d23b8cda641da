// Stand-in for Unity's legacy Animation, AnimationState, AnimationClip, AnimationCurve, Keyframe and WrapMode.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }
        // Straight lines between the keys; the end values hold outside them.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Unity shapes each span between two keys by their tangents. Here inTangent
                    // and outTangent are ignored and the value moves in a straight line, so keys
                    // that carry tangents give values between them that differ from Unity's.
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class AnimationClip : Object
    {
        internal readonly List<(string path, string property, AnimationCurve curve)> m_curves = new List<(string, string, AnimationCurve)>();
        float m_length = -1f;

        public bool legacy = true;
        public WrapMode wrapMode;
        // Unity reads the length off the curves; here it may also be given (art is blank).
        public float length
        {
            get { return m_length >= 0f ? m_length : m_curves.Select(c => c.curve.keys.Length > 0 ? c.curve.keys.Last().time : 0f).DefaultIfEmpty(0f).Max(); }
            set { m_length = value; }
        }
        /// <summary>
        /// The type argument is ignored, and Sample only applies curves named localPosition.x, .y
        /// or .z. Unity's SetCurve animates the named property of a component of the given type, so
        /// here curves for any other property have no effect.
        /// </summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            m_curves.RemoveAll(c => c.path == relativePath && c.property == propertyName);
            if (curve != null) m_curves.Add((relativePath, propertyName, curve));
        }

        // localPosition.x/.y/.z of the object at the path.
        internal void Sample(Transform root, float time)
        {
            foreach (var (path, property, curve) in m_curves)
            {
                Transform t = path == "" ? root : root.Find(path);
                if (t == null) continue;
                float v = curve.Evaluate(time);
                Vector3 p = t.localPosition;
                if (property == "localPosition.x") p.x = v;
                else if (property == "localPosition.y") p.y = v;
                else if (property == "localPosition.z") p.z = v;
                t.localPosition = p;
            }
        }
    }

    public class AnimationState
    {
        internal Animation m_owner;
        internal bool m_playing;
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }

        internal WrapMode Mode { get { return wrapMode != WrapMode.Default ? wrapMode : clip.wrapMode != WrapMode.Default ? clip.wrapMode : m_owner.wrapMode; } }
    }

    public class Animation : Behaviour
    {
        public Animation() { Engine.s_animations.Add(this); }

        // The clips are kept as a list (copied by Instantiate); the states are built from it.
        List<AnimationClip> m_clips = new List<AnimationClip>();
        List<string> m_clipNames = new List<string>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        [NonSerialized] readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            if (name == null) return null;
            if (m_states.TryGetValue(name, out AnimationState s)) return s;
            int i = m_clipNames.IndexOf(name);
            if (i < 0) return null;
            s = new AnimationState { m_owner = this, name = name, clip = m_clips[i] };
            m_states[name] = s;
            return s;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = m_clipNames.IndexOf(newName);
            if (i >= 0) { m_clips[i] = clip; m_states.Remove(newName); }
            else { m_clips.Add(clip); m_clipNames.Add(newName); }
            if (this.clip == null) this.clip = clip;
        }

        public bool isPlaying { get { return m_clipNames.Any(n => State(n).m_playing); } }
        public bool IsPlaying(string name) { AnimationState s = State(name); return s != null && s.m_playing; }

        public bool Play()
        {
            if (clip == null) return false;
            int i = m_clips.IndexOf(clip);
            return Play(i >= 0 ? m_clipNames[i] : clip.name);
        }
        // Stops the other clips; a clip already playing goes on from where it is.
        public bool Play(string animation)
        {
            AnimationState s = State(animation);
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (string n in m_clipNames) if (n != animation) Stop(n);
            s.m_playing = true;
            return true;
        }

        public void Stop() { foreach (string n in m_clipNames) Stop(n); }
        public void Stop(string name)
        {
            AnimationState s = State(name);
            if (s == null) return;
            s.m_playing = false;
            s.time = 0f;
        }

        // Advances the playing clips and applies their curves (Once ends at the last frame; Loop, PingPong and ClampForever go on).
        internal void Tick(float dt)
        {
            foreach (string n in m_clipNames.ToArray())
            {
                AnimationState s = State(n);
                if (s == null || !s.m_playing) continue;
                s.time += dt * s.speed;
                float len = s.length;
                WrapMode mode = s.Mode;
                float at = s.time;
                if (mode == WrapMode.Loop) at = len > 0f ? Mathf.Repeat(s.time, len) : 0f;
                else if (mode == WrapMode.PingPong) at = len > 0f ? Mathf.PingPong(s.time, len) : 0f;
                else at = Math.Min(s.time, len);
                s.clip.Sample(transform, at);
                if ((mode == WrapMode.Once || mode == WrapMode.Default) && s.time >= len)
                {
                    s.m_playing = false;
                    s.time = 0f;
                }
            }
        }
    }
}
