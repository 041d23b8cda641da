// Stand-in for Unity's Resources: Load(path) builds a JSON view (Resources/<path>.json) into an inactive template.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        // The view as a template GameObject (built once per path); null when there is no such file.
        public static Object Load(string path)
        {
            // Only .json files under Root are read, and only as GameObject views; Unity's Load
            // also returns textures, audio and other asset types.
            if (s_cache.TryGetValue(path, out Object cached) && cached) return cached;
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            Object result = LoadView(path, File.ReadAllText(file));
            s_cache[path] = result;
            return result;
        }

        static GameObject LoadView(string path, string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                var fields = new List<(Component, JsonElement)>();
                GameObject root = BuildNode(doc.RootElement, null, fields);
                foreach (var (c, f) in fields)
                    foreach (JsonProperty p in f.EnumerateObject()) SetMember(c, p.Name, p.Value, root, path);
                return root;
            }
        }

        static GameObject BuildNode(JsonElement node, Transform parent, List<(Component, JsonElement)> fields)
        {
            var go = new GameObject(Str(node, "name") ?? "GameObject") { m_hidden = parent == null };
            go.tag = Str(node, "tag") ?? "Untagged";
            go.m_active = !node.TryGetProperty("active", out JsonElement a) || a.GetBoolean();
            if (parent != null) { go.transform.m_parent = parent; parent.m_children.Add(go.transform); }
            var listed = new HashSet<Component>();
            if (node.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement ce in comps.EnumerateArray())
                {
                    Type t = FindType(Str(ce, "type"));
                    if (t == null) { Debug.LogError("View: unknown component type " + Str(ce, "type")); continue; }
                    // One added before only through [RequireComponent] is taken, not doubled.
                    Component c = t == typeof(Transform) ? go.transform
                                : go.m_components.FirstOrDefault(x => x.GetType() == t && !listed.Contains(x)) ?? go.AddComponent(t);
                    listed.Add(c);
                    if (ce.TryGetProperty("fields", out JsonElement f)) fields.Add((c, f));
                }
            if (node.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement ch in children.EnumerateArray()) BuildNode(ch, go.transform, fields);
            return go;
        }

        static string Str(JsonElement e, string prop)
        {
            return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(prop, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        internal static Type FindType(string name)
        {
            if (name == null) return null;
            if (s_types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                t = types.FirstOrDefault(x => (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            if (t != null) s_types[name] = t;
            return t;
        }

        // Sets a field (public or private, on the type or its bases) or a settable property from JSON.
        static void SetMember(object target, string name, JsonElement value, GameObject root, string view)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Value(value, f.FieldType, root, view)); return; }
                PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
                if (p != null && p.SetMethod != null) { p.SetValue(target, Value(value, p.PropertyType, root, view)); return; }
            }
            Debug.LogError("View " + view + ": no member " + name + " on " + target.GetType().Name);
        }

        static object Value(JsonElement e, Type t, GameObject root, string view)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt32());
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
            if (t == typeof(Vector2)) return new Vector2(F(e, "x"), F(e, "y"));
            if (t == typeof(Vector3)) return new Vector3(F(e, "x"), F(e, "y"), F(e, "z"));
            if (t == typeof(Color)) return new Color(F(e, "r"), F(e, "g"), F(e, "b"), F(e, "a", 1f));
            if (t == typeof(Rect)) return new Rect(F(e, "x"), F(e, "y"), F(e, "width"), F(e, "height"));
            if (typeof(Object).IsAssignableFrom(t)) return Node(e.GetString(), t, root, view);
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                JsonElement[] items = e.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Value(items[i], et, root, view), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Value(item, t.GetGenericArguments()[0], root, view));
                return list;
            }
            object obj = Activator.CreateInstance(t, true);
            foreach (JsonProperty p in e.EnumerateObject()) SetMember(obj, p.Name, p.Value, root, view);
            return obj;
        }

        static float F(JsonElement e, string prop, float dflt = 0f)
        {
            return e.TryGetProperty(prop, out JsonElement v) ? (float)v.GetDouble() : dflt;
        }

        // A path inside the view ("" = its root) to the GameObject, or to that node's component of the field's type.
        static Object Node(string path, Type t, GameObject root, string view)
        {
            Transform node = path == "" ? root.transform : root.transform.Find(path);
            if (node == null) { Debug.LogError("View " + view + ": no node " + path); return null; }
            if (t == typeof(GameObject) || t == typeof(Object)) return node.gameObject;
            Component c = node.gameObject.GetComponent(t);
            if (c == null) Debug.LogError("View " + view + ": node " + path + " has no " + t.Name);
            return c;
        }
    }
}
