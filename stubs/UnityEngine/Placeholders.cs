// Stand-in for what a loaded Unity scene or prefab hands a script: each still-null serialized field of an engine-object type gets a blank object (a child named after the field; a separate prefab asset if the field's name says "prefab") unless a prefab set it to null on purpose, arrays and lists get empty ones, strings "".
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 2;

        // abstract engine types a field may name, and the blank component used for them
        static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>
        {
            { typeof(Graphic), typeof(Image) },
            { typeof(MaskableGraphic), typeof(Image) },
            { typeof(Selectable), typeof(Button) },
        };

        // scene objects: the components a build created; placeholders join the list (and are filled in turn, to MaxDepth)
        internal static void Fill(List<Component> created)
        {
            var depth = new Dictionary<Component, int>();
            for (int i = 0; i < created.Count; i++)
            {
                var c = created[i];
                depth.TryGetValue(c, out int d);
                if (d >= MaxDepth || c.destroyed) continue;
                int before = created.Count;
                FillFields(c, false, d);
                for (int k = before; k < created.Count; k++) if (!depth.ContainsKey(created[k])) depth[created[k]] = d + 1;
            }
        }

        // prefab assets: filled at once, recursively
        internal static void FillAsset(Component c) { FillFields(c, true, 0); }

        static void FillFields(Component c, bool asset, int depth)
        {
            if (c is Transform || depth >= MaxDepth) return;
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (Cloner.IsEngineType(t)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(f) || f.GetValue(c) != null || c.keptEmpty != null && c.keptEmpty.Contains(f.Name)) continue;
                    var value = Make(c, f, asset, depth);
                    if (value != null) f.SetValue(c, value);
                }
            }
        }

        static object Make(Component owner, FieldInfo f, bool asset, int depth)
        {
            var type = f.FieldType;
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (!typeof(Object).IsAssignableFrom(type)) return null;
            if (concrete.TryGetValue(type, out var ct)) type = ct;
            if (type.IsAbstract) return null;

            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = f.Name;
                return o;
            }

            bool prefab = f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
            using (asset || prefab ? EngineLoop.AssetScope() : null)
            {
                var go = new GameObject(f.Name);
                if (!prefab) go.transform.SetParent(owner.transform, false);
                if (type == typeof(GameObject)) return go;
                if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
                var pc = go.AddComponent(type);
                if (asset || prefab) FillFields(pc, true, depth + 1);
                return pc;
            }
        }
    }
}
