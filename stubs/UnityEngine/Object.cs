// Stand-in for Unity's Object: names, destroy (now or delayed), Instantiate with reference remapping, Find*, fake null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        [NonSerialized] internal int m_id = ++s_nextId;
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && m_destroyed; }
        public override int GetHashCode() { return m_id; }

        static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Destroy at once (t <= 0) or after t seconds of scaled time, at the end of that frame.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) Engine.s_delayedDestroys.Add((obj, Time.s_time + t));
            else Engine.DestroyNow(obj);
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        // Live components (or GameObjects) of that type on active objects only.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        // Copies the whole tree of the original's GameObject; references into the tree point at the copies.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original is Component oc ? oc.gameObject : original as GameObject;
            if (srcRoot == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneNode(srcRoot, null, map, pairs);
            root.name = srcRoot.name + "(Clone)";
            foreach (var (src, dst) in pairs) CopyFields(src, dst, src.GetType(), map);
            if (position.HasValue) root.transform.localPosition = position.Value;
            if (rotation.HasValue) root.transform.localRotation = rotation.Value;
            Engine.ChangeActive(root, () => root.m_hidden = false);
            return map[original];
        }

        static GameObject CloneNode(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { m_hidden = parent == null, m_active = src.m_active, tag = src.tag, layer = src.layer };
            map[src] = go;
            map[src.transform] = go.transform;
            Transform st = src.transform, t = go.transform;
            t.m_localPosition = st.m_localPosition; t.m_localRotation = st.m_localRotation; t.m_localScale = st.m_localScale;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            foreach (Component c in src.m_components.ToArray())
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                if (copy is MonoBehaviour mb) Engine.s_behaviours.Add(mb);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.m_children.ToArray()) CloneNode(child.gameObject, t, map, pairs);
            return go;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Member-wise copy of the instance fields (engine bookkeeping is [NonSerialized] and kept).
        internal static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields without [SerializeField] are copied too. Unity's Instantiate
                    // copies only the fields it serializes, which are the public ones and those
                    // marked [SerializeField].
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object v = f.GetValue(src);
                    if (TryCopyValue(v, map, out object copy)) f.SetValue(dst, copy);
                }
            }
        }

        static bool TryCopyValue(object v, Dictionary<Object, Object> map, out object copy)
        {
            copy = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o)
            {
                if (map.TryGetValue(o, out Object m)) copy = m;
                else if (o is Material mat) copy = new Material(mat);
                return true;
            }
            if (v is Delegate) return false;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { TryCopyValue(a.GetValue(i), map, out object e); na.SetValue(e, i); }
                copy = na;
                return true;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) { TryCopyValue(item, map, out object e); nl.Add(e); }
                copy = nl;
                return true;
            }
            // Other collections (dictionaries, sets) stay as the copy's constructor made them.
            if (v is IEnumerable) return false;
            // The game's and the libraries' [Serializable] classes are copied too; other plain objects are shared.
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                copy = Activator.CreateInstance(type, true);
                CopyFields(v, copy, type, map);
            }
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
