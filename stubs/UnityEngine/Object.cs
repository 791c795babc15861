// Stand-in for Unity's UnityEngine.Object: name, Destroy (deferred to the end of the frame step, as in Unity; then the object compares equal to null), Instantiate (clones a hierarchy with its serialized fields), DontDestroyOnLoad, FindObject(s)OfType.
#pragma warning disable SYSLIB0050 // Unity's rule of what is serialized is read from the [Serializable]/[NonSerialized] flags
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal bool pendingDestroy, dying;
        [NonSerialized] private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool IsNull(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>
        /// Only the short type name is shown, unlike Unity, which shows the namespace-qualified
        /// type name.
        /// </summary>
        public override string ToString() { return (name ?? "") + " (" + GetType().Name + ")"; }

        // ---- destruction ----
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) EngineLoop.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Any object is marked, child or not, unlike Unity, which keeps only root objects and
            // warns for a child.
            if (go != null) go.keepOnLoad = true;
        }

        // ---- lookup: live, active scene objects only ----
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in EngineLoop.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (var c in go.components) if (!c.destroyed && c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        // ---- instantiation ----
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, true, position, rotation); }
    }

    // Copies objects as Unity's Instantiate does: the GameObject hierarchy, every component, the serialized
    // fields of each (public or [SerializeField], deep for arrays, lists and [Serializable] classes),
    // references into the copied hierarchy remapped to the copies.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                var m = new Dictionary<object, object> { [original] = copy };
                // all is true, so every field, private unserialized ones too, is copied, unlike
                // Unity, which copies only serialized fields.
                CopyFields(original, copy, m, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // inside a scene build the copies join the build (awakened with it); otherwise they wake up here
            bool inBuild = EngineLoop.Batching;
            var created = new List<Component>();
            GameObject root;
            using (inBuild ? null : EngineLoop.SuspendLifecycle(created))
            {
                root = CopyHierarchy(srcRoot, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Transform t) ((Transform)pair.Value).CopyLocalFrom(t);
                    else if (pair.Key is Component sc) CopyFields(sc, pair.Value, map, false);
                root.name = srcRoot.name + "(Clone)";
                var st = srcRoot.transform;
                if (st.parent != null && (parent == null || worldStays))
                {
                    root.transform.localPosition = st.position;
                    root.transform.localRotation = st.rotation;
                }
                if (pos.HasValue) root.transform.position = pos.Value;
                if (rot.HasValue) root.transform.rotation = rot.Value;
                if (parent != null) root.transform.SetParent(parent, worldStays);
            }
            if (!inBuild) EngineLoop.Awaken(created);
            if (original is GameObject) return root;
            return (Object)map[original];
        }

        static GameObject CopyHierarchy(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c.destroyed || c is Transform) continue;
                var nc = go.AddComponentRaw(c.GetType(), false);
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                nc.keptEmpty = c.keptEmpty;
                map[c] = nc;
                EngineLoop.ComponentAdded(nc);
            }
            foreach (var child in src.transform.children)
            {
                var cgo = CopyHierarchy(child.gameObject, map);
                cgo.transform.AttachTo(go.transform);
            }
            return go;
        }

        // engine-declared fields (UnityEngine/TMPro) are copied whole unless [NonSerialized]; game fields follow Unity's serialization rule
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral) continue;
                    bool engine = IsEngineType(t);
                    if (!all && !engine && !IsSerialized(f)) continue;
                    if (!all && !engine && f.GetValue(src) is IDictionary) continue; // Unity does not serialize dictionaries: the copy keeps its own
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, f.FieldType));
                }
            }
        }

        // the stand-in's own engine classes (not game or vendored classes that live in UnityEngine namespaces)
        internal static bool IsEngineType(Type t)
        {
            var ns = t.Namespace ?? "";
            return t.Assembly == typeof(Object).Assembly && (ns == "UnityEngine" || ns.StartsWith("UnityEngine.") || ns == "TMPro");
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static object CopyValue(object v, Dictionary<object, object> map, Type declared)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : v;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, t.GetElementType()), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, t.GetGenericArguments()[0]));
                return nl;
            }
            // Structs are returned unchanged, so Object references inside them keep pointing at
            // the originals, unlike Unity, which remaps them to the copies.
            if (t.IsValueType) return v;
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                && !(v is IDictionary) && !(v is IEnumerable))
            {
                // A class instance reached through two fields stays shared in the copy, unlike
                // Unity, whose plain serialization gives each field its own copy.
                if (map.TryGetValue(v, out var done)) return done;
                var copy = Activator.CreateInstance(t, true);
                map[v] = copy;
                CopyFields(v, copy, map, false);
                return copy;
            }
            return v;
        }
    }
}
