// Stand-in for Unity's Resources and TextAsset: text from <ResourcesRoot>/<path>.json/.txt, animator controllers from <path>.json, prefabs from <path>.prefab.json (components by type name with field values, children), any other asset a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text ?? ""; }
        public string text { get { return content; } }
        /// <summary>
        /// This re-encodes the text as UTF-8, so a binary .bytes file read as text does not give
        /// its original bytes back. Unity's TextAsset.bytes returns the file's raw bytes.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
        public override string ToString() { return content; }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".json", ".txt", ".xml", ".csv", ".bytes" };
        // as in Unity, a path gives the same asset object each time
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
        static readonly Dictionary<(string, Type), Object> blanks = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, RuntimeAnimatorController> controllers = new Dictionary<string, RuntimeAnimatorController>();

        internal static void ClearCache()
        {
            foreach (var go in prefabs.Values) EngineLoop.DestroyNow(go);
            foreach (var o in blanks.Values) if (o is Component c) EngineLoop.DestroyNow(c.gameObject); else o.destroyed = true;
            foreach (var t in texts.Values) if (t != null) t.destroyed = true;
            prefabs.Clear();
            texts.Clear();
            blanks.Clear();
            controllers.Clear();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        internal static Object Load(string path, Type type)
        {
            if (type == typeof(Object)) return FileFor(path, ".prefab.json") == null && Text(path) != null ? Text(path) : (Object)Prefab(path);
            if (typeof(TextAsset).IsAssignableFrom(type)) return Text(path);
            if (type == typeof(RuntimeAnimatorController))
                return controllers.TryGetValue(path, out var rc) ? rc : controllers[path] = RuntimeAnimatorController.Parse(Text(path), Name(path));
            if (type == typeof(GameObject)) return Prefab(path);
            if (typeof(Component).IsAssignableFrom(type) && FileFor(path, ".prefab.json") != null) return Prefab(path).GetComponent(type);
            if (type.IsAbstract) return null;
            // Here a path with no asset gives a blank placeholder of the requested type, cached
            // per path and type. Unity's Resources.Load returns null for a missing asset.
            if (!blanks.TryGetValue((path, type), out var blank)) blanks[(path, type)] = blank = Blank(type, Name(path));
            return blank;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(EngineLoop.ResourcesRoot, path);
            // This stub finds only text files, and only when T can hold a TextAsset. Unity's
            // LoadAll returns every asset of type T in the folder.
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Where(f => !f.EndsWith(".prefab.json") && textExtensions.Contains(Path.GetExtension(f)))
                .Select(f => Text(Path.Combine(path, Path.GetFileNameWithoutExtension(f))))
                .Where(t => t != null).Cast<T>().ToArray();
        }

        static string Name(string path) { return path.Replace('\\', '/').Split('/').Last(); }

        static string FileFor(string path, string ext)
        {
            var f = Path.Combine(EngineLoop.ResourcesRoot, path + ext);
            return File.Exists(f) ? f : null;
        }

        // a TextAsset from <path>.json/.txt/..., or null if there is none
        static TextAsset Text(string path)
        {
            if (texts.TryGetValue(path, out var t)) return t;
            var file = textExtensions.Select(e => FileFor(path, e)).FirstOrDefault(f => f != null);
            return texts[path] = file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Name(path) };
        }

        // the prefab from <path>.prefab.json, or a blank GameObject asset
        static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out var go) && !Object.IsNull(go)) return go;
            var file = FileFor(path, ".prefab.json");
            // With no prefab file, this returns a blank GameObject. Unity's Resources.Load gives
            // null for a path with nothing at it.
            return prefabs[path] = file != null ? PrefabLoader.Load(file, Name(path)) : (GameObject)Blank(typeof(GameObject), Name(path));
        }

        // a placeholder asset: never in the scene, no lifecycle until instantiated
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                using (EngineLoop.AssetScope())
                {
                    var go = new GameObject(name);
                    if (type == typeof(GameObject)) return go;
                    var c = go.AddComponent(type);
                    Placeholders.FillAsset(c);
                    return c;
                }
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    // Prefab file: { "name": "...", "tag": "...", "active": true, "components": [ { "type": "TypeName", "fields": { "Field": value } } ], "children": [ ... ] }
    // "type" is a component's class name (or full name; "Transform" sets the object's transform); "fields" sets fields or properties
    // (a field set to null stays empty: no placeholder fills it).
    // A value for an engine-object type is a Resources path, or "./Child/Path" for an object inside the prefab ("./" is its root).
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Load(string file, string name)
        {
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            using (EngineLoop.AssetScope())
            {
                var values = new List<(object, JsonElement)>();
                var root = Build(doc.RootElement, name, values);
                // values are set once the whole prefab exists, so that "./" references reach any of its objects
                foreach (var (target, fields) in values)
                    foreach (var f in fields.EnumerateObject()) SetMember(target, f.Name, f.Value, root);
                foreach (var c in root.GetComponentsInChildren<Component>(true)) Placeholders.FillAsset(c);
                return root;
            }
        }

        static GameObject Build(JsonElement e, string fallbackName, List<(object, JsonElement)> values)
        {
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : fallbackName);
            if (e.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("active", out var act)) go.activeSelfFlag = act.GetBoolean();
            if (e.TryGetProperty("components", out var comps))
                foreach (var ce in comps.EnumerateArray())
                {
                    var typeName = ce.GetProperty("type").GetString();
                    var t = ResolveType(typeName);
                    if (t == null) { Debug.LogError("Prefab " + go.name + ": unknown component type " + typeName); continue; }
                    var c = typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
                    if (ce.TryGetProperty("fields", out var fields)) values.Add((c, fields));
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var ch in children.EnumerateArray())
                    Build(ch, "GameObject", values).transform.AttachTo(go.transform);
            return go;
        }

        internal static Type ResolveType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(x => x != null).ToArray(); }
                t = all.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.FullName == name || x.Name == name));
                if (t != null) break;
            }
            types[name] = t;
            return t;
        }

        static void SetMember(object target, string member, JsonElement value, GameObject root)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, all | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    if (value.ValueKind == JsonValueKind.Null && target is Component c) (c.keptEmpty ?? (c.keptEmpty = new HashSet<string>())).Add(member);
                    return;
                }
                var p = t.GetProperty(member, all | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
            }
            Debug.LogError("Prefab " + root.name + ": " + target.GetType().Name + " has no field " + member);
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() }
        };

        static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                var path = v.GetString();
                if (path.StartsWith("./"))
                {
                    var rel = path.Substring(2).TrimEnd('/');
                    var tr = rel.Length == 0 ? root.transform : root.transform.Find(rel);
                    if (tr == null) return null;
                    if (type == typeof(GameObject)) return tr.gameObject;
                    return tr.gameObject.GetComponent(type);
                }
                return Resources.Load(path, type);
            }
            if (type.IsArray)
            {
                var et = type.GetElementType();
                var items = v.EnumerateArray().Select(x => Convert(x, et, root)).ToArray();
                var arr = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in v.EnumerateArray()) list.Add(Convert(x, type.GetGenericArguments()[0], root));
                return list;
            }
            return v.Deserialize(type, options);
        }
    }
}
