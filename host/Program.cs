// The host: plays the part of the Unity editor/player for the game. It knows each scene by name (the root
// object with the scene's bootstrap and the views the scene holds), starts the first scene, runs frames and
// takes typed commands, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class GameHost
    {
        static readonly Assembly GameAssembly = typeof(WelraVia.JB.Loading.LoadingBootstrap).Assembly;

        public static TextWriter Out = Console.Out;

        // Installs the scene builder and loads the first scene, then runs frames until nothing waits.
        public static void Start(string firstScene = "Loading")
        {
            Install();
            EngineLoop.LoadScene(firstScene);
            Settle();
        }

        public static void Install()
        {
            EngineLoop.SceneBuilder = BuildScene;
            EngineLoop.SceneNames = Scenes.Table.Keys.ToArray();
        }

        static bool BuildScene(string name)
        {
            if (!Scenes.Table.TryGetValue(name, out var entries))
            {
                Out.WriteLine("[host] no scene named \"" + name + "\"");
                return false;
            }
            Out.WriteLine("[scene] " + name);
            EngineLoop.BuildScene(() =>
            {
                var objects = new Dictionary<string, GameObject> { [""] = new GameObject(name) };
                var inactive = new List<GameObject>();
                var aliases = new List<KeyValuePair<GameObject, string>>();
                foreach (var entry in entries)
                {
                    var gt = entry.IndexOf('>');
                    if (gt >= 0)
                    {
                        aliases.Add(new KeyValuePair<GameObject, string>(Object(objects, entry.Substring(0, gt)), entry.Substring(gt + 1)));
                        continue;
                    }
                    var eq = entry.IndexOf('=');
                    var path = (eq < 0 ? entry : entry.Substring(0, eq)).TrimStart('-');
                    var prefab = eq >= 0 && entry.EndsWith(".prefab") ? entry.Substring(eq + 1, entry.Length - eq - 8) : null;
                    var go = prefab != null ? Prefab(objects, path, prefab) : Object(objects, path);
                    if (eq >= 0 && prefab == null) go.AddComponent(GameAssembly.GetType(entry.Substring(eq + 1)) ?? throw new ArgumentException("no type " + entry));
                    if (entry.StartsWith("-")) inactive.Add(go);
                }
                Wire(objects, aliases.ToLookup(a => a.Key, a => a.Value));
                foreach (var go in inactive) go.SetActive(false);
            });
            return true;
        }

        static GameObject Object(Dictionary<string, GameObject> objects, string path)
        {
            if (objects.TryGetValue(path, out var go)) return go;
            var slash = path.LastIndexOf('/');
            var parent = Object(objects, slash < 0 ? "" : path.Substring(0, slash)).transform;
            go = parent.Find(path.Substring(slash + 1))?.gameObject; // an object inside a prefab instance
            if (go == null)
            {
                go = new GameObject(path.Substring(slash + 1));
                go.transform.SetParent(parent, false);
            }
            return objects[path] = go;
        }

        // An instance of the prefab src/Resources/<resource>.prefab.json (its objects, components, field values and
        // positions) placed at the path, as a scene holds a prefab instance.
        static GameObject Prefab(Dictionary<string, GameObject> objects, string path, string resource)
        {
            var slash = path.LastIndexOf('/');
            var parent = Object(objects, slash < 0 ? "" : path.Substring(0, slash));
            var go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(resource), parent.transform, false);
            go.name = path.Substring(slash + 1);
            return objects[path] = go;
        }

        // As a loaded scene hands in what the inspector assigned: an empty engine-object field of a scene's
        // component gets the scene object of the field's name (or of a second name given by a "path>Name" entry)
        // nearest to it: under the component's own object, else under its parent, and so on up (or that object's
        // component of the field's type). An empty GameObject[] field gets all the objects of its name at that nearest level.
        static void Wire(Dictionary<string, GameObject> objects, ILookup<GameObject, string> aliases)
        {
            foreach (var component in objects.Values.SelectMany(o => o.GetComponents<Component>()).ToList())
                foreach (var f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (f.GetValue(component) != null) continue;
                    Func<GameObject, bool> named = o => o.name == f.Name || aliases[o].Contains(f.Name);
                    if (f.FieldType == typeof(GameObject[]))
                    {
                        var all = NearestAll(objects.Values, component.transform, named).ToArray();
                        if (all.Length > 0) f.SetValue(component, all);
                        continue;
                    }
                    var target = Nearest(objects.Values, component.transform, named);
                    if (target == null) continue;
                    if (f.FieldType == typeof(GameObject)) f.SetValue(component, target);
                    else if (typeof(Component).IsAssignableFrom(f.FieldType) && target.GetComponent(f.FieldType) != null)
                        f.SetValue(component, target.GetComponent(f.FieldType));
                }
        }

        static GameObject Nearest(IEnumerable<GameObject> objects, Transform from, Func<GameObject, bool> named) =>
            NearestAll(objects, from, named).FirstOrDefault();

        static IEnumerable<GameObject> NearestAll(IEnumerable<GameObject> objects, Transform from, Func<GameObject, bool> named)
        {
            for (var t = from; t != null; t = t.parent)
            {
                var found = objects.Where(o => named(o) && Under(o.transform, t)).ToList();
                if (found.Count > 0) return found;
            }
            return Enumerable.Empty<GameObject>();
        }

        static bool Under(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        // Runs frames until no scene load waits, and at least a few more so that answers queued for the
        // next frame arrive.
        public static void Settle()
        {
            for (int i = 0; i < 600 && (i < 10 || EngineLoop.LoadPending); i++)
                EngineLoop.Frame();
        }

        public static IEnumerable<strange.extensions.mediation.impl.View> Views() =>
            UnityEngine.Object.FindObjectsOfType<strange.extensions.mediation.impl.View>()
                .Where(v => v.gameObject.activeInHierarchy);

        // A view by its type's name, else by its object's name (one of several views of a type, e.g. "PlayerCard1").
        // "Name" is a view's type or object name; "Name#2" the second active view of that name.
        static strange.extensions.mediation.impl.View FindView(string name)
        {
            var hash = name.IndexOf('#');
            var index = hash < 0 ? 0 : int.Parse(name.Substring(hash + 1)) - 1;
            var key = hash < 0 ? name : name.Substring(0, hash);
            var byType = Views().Where(v => v.GetType().Name == key || v.GetType().FullName == key).ToList();
            var found = byType.Count > 0 ? byType : Views().Where(v => v.name == key).ToList();
            return index >= 0 && index < found.Count ? found[index] : throw new ArgumentException("no active view " + name);
        }

        // Runs one typed command; returns false on quit.
        public static bool Execute(string line)
        {
            var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            try
            {
                switch (parts[0])
                {
                    case "views":
                        foreach (var v in Views()) Out.WriteLine(v.GetType().Name);
                        break;
                    case "show":
                        Show(FindView(Arg(parts, 1)));
                        break;
                    case "call":
                        Call(FindView(Arg(parts, 1)), Arg(parts, 2), parts.Skip(3).ToArray());
                        break;
                    case "type":
                        var dot = Arg(parts, 1).Split('.');
                        var view = FindView(dot[0]);
                        var field = view.GetType().GetField(dot[1]) ?? throw new ArgumentException("no field " + Arg(parts, 1));
                        var text = line.Trim().Substring(line.Trim().IndexOf(parts[1]) + parts[1].Length).Trim();
                        var target = field.GetValue(view);
                        if (target is UnityEngine.UI.InputField input) input.text = text; else ((UnityEngine.UI.Text)target).text = text;
                        break;
                    case "load":
                        Application.LoadLevel(Arg(parts, 1));
                        break;
                    case "key":
                        EngineLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Arg(parts, 1)));
                        break;
                    case "wait":
                        EngineLoop.RunFor(float.Parse(Arg(parts, 1), CultureInfo.InvariantCulture));
                        break;
                    case "offerwall":
                        IronSource.CreditOfferwall(int.Parse(Arg(parts, 1), CultureInfo.InvariantCulture));
                        break;
                    case "peer":
                        Peer(parts);
                        break;
                    case "quit":
                        EngineLoop.Quit();
                        return false;
                    default:
                        throw new ArgumentException("unknown command " + parts[0]);
                }
            }
            catch (Exception e)
            {
                Out.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
            }
            Settle();
            return !EngineLoop.QuitRequested;
        }

        // The human opponent of the latest real-time match (a second peer of its session): "peer" prints what reached it
        // since the last time; "peer spawn Name lane", "spell Name", "hurt Name damage", "died Name" (its own unit) and
        // "end won|lost" (its result) send the packets the game's own RT service would send.
        static void Peer(string[] parts)
        {
            var peer = GameSparks.RT.RTSession.Opponent() ?? throw new ArgumentException("no match found yet");
            var data = GameSparks.RT.RTData.Get().SetString(1, "opponent");
            int Int(int i) => int.Parse(Arg(parts, i), CultureInfo.InvariantCulture);
            switch (parts.Length > 1 ? parts[1] : "")
            {
                case "": break;
                case "spawn": peer.SendData(122, data.SetString(2, Arg(parts, 2)).SetInt(3, Int(3))); break;
                case "spell": peer.SendData(123, data.SetString(2, Arg(parts, 2))); break;
                case "hurt": peer.SendData(124, data.SetString(2, Arg(parts, 2)).SetInt(3, Int(3))); break;
                case "died": peer.SendData(125, data.SetInt(2, 0).SetString(3, Arg(parts, 2))); break;
                case "end": peer.SendData(121, data.SetInt(2, Arg(parts, 2) == "won" ? 1 : 0)); break;
                default: throw new ArgumentException("unknown peer command " + parts[1]);
            }
            foreach (var p in peer.Received)
                Out.WriteLine("[peer] got " + p.OpCode + " " + string.Join(" ", new object[] { p.Data.GetString(2), p.Data.GetString(3), p.Data.GetInt(2), p.Data.GetInt(3) }.Where(v => v != null)));
            peer.Received.Clear();
        }

        static string Arg(string[] parts, int i) =>
            i < parts.Length ? parts[i] : throw new ArgumentException("missing argument");

        static void Call(object view, string method, string[] args)
        {
            var m = view.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length)
                    ?? throw new ArgumentException("no method " + view.GetType().Name + "." + method + " with " + args.Length + " arguments");
            var values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            m.Invoke(view, values);
        }

        static object Convert(string s, Type type) =>
            type.IsEnum ? Enum.Parse(type, s) : System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);

        // Prints the view's texts, values and popups (its engine-object fields), one a line.
        static void Show(object view)
        {
            Out.WriteLine(view.GetType().Name + ":");
            foreach (var f in view.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = Describe(f.GetValue(view));
                if (value != null) Out.WriteLine("  " + f.Name + ": " + value);
            }
        }

        static string Describe(object value)
        {
            switch (value)
            {
                case null: return null;
                case UnityEngine.UI.Text t: return t.gameObject.activeInHierarchy ? "\"" + t.text + "\"" : null;
                case UnityEngine.UI.InputField i: return "\"" + i.text + "\"";
                case UnityEngine.UI.Slider s: return s.value.ToString(CultureInfo.InvariantCulture) + " of " + s.maxValue.ToString(CultureInfo.InvariantCulture);
                case UnityEngine.UI.Toggle g: return g.isOn ? "on" : "off";
                case UnityEngine.UI.Button b: return b.gameObject.activeInHierarchy ? (b.interactable ? "button" : "button (disabled)") : null;
                case GameObject go: return go.activeInHierarchy ? "shown" : "hidden";
                case Component c when c.GetType().Name.EndsWith("View") || c.GetType().Name.EndsWith("Popup"):
                    return c.gameObject.activeInHierarchy ? "shown" : "hidden";
                case string str: return "\"" + str + "\"";
                case Array list: return list.Length == 0 ? null : string.Join(", ", list.Cast<object>().Select(e => Describe(e) ?? "-"));
                case ValueType v: return v.ToString();
                default: return null;
            }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            GameHost.Start(args.Length > 0 ? args[0] : "Loading");
            bool interactive = !Console.IsInputRedirected;
            while (!EngineLoop.QuitRequested)
            {
                if (interactive) Console.Write("> ");
                var line = Console.ReadLine();
                if (line == null) { GameHost.Execute("quit"); break; }
                if (!GameHost.Execute(line)) break;
            }
            return 0;
        }
    }
}
