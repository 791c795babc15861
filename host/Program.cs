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
        // Scene name -> the scene's root bootstrap, then the views under it (type names in the game assembly).
        // A name prefixed with '-' is a view whose object the scene holds inactive (a closed popup).
        public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
        {
            ["Loading"] = new[] { "WelraVia.JB.Loading.LoadingBootstrap", "WelraVia.JB.Loading.LoadingView" },
            ["Main"] = new[] { "WelraVia.JB.Main.MainBootstrap", "WelraVia.JB.Main.MainView" },
            ["MainMenu"] = new[] { "WelraVia.JB.MainMenu.MainMenuBootstrap", "WelraVia.JB.MainMenu.MainMenuView" },
            ["Map 01"] = new[] { "WelraVia.JB.Map.MapBootstrap", "WelraVia.JB.Map.MapView" },
            ["Game 01"] = new[] { "WelraVia.JB.Game.GameBootstrap", "WelraVia.JB.Game.GameView" },
            ["Deck"] = new[] { "WelraVia.JB.Deck.DeckBootstrap", "WelraVia.JB.Deck.DeckView" },
            ["Shop"] = new[] { "WelraVia.JB.Shop.ShopBootstrap", "WelraVia.JB.Shop.ShopView" },
            ["MatchMaking"] = new[] { "WelraVia.JB.MatchMaking.MatchMakingBootstrap", "WelraVia.JB.MatchMaking.MatchMakingView" },
            ["Login"] = new[] { "WelraVia.JB.Login.LoginBootstrap", "WelraVia.JB.Login.LoginView" },
            ["Registration"] = new[] { "WelraVia.JB.Registration.RegistrationBootstrap", "WelraVia.JB.Registration.RegistrationView" },
            ["Leaderboard"] = new[] { "WelraVia.JB.Leaderboard.LeaderboardBootstrap", "WelraVia.JB.Leaderboard.LeaderboardView" },
            ["Options"] = new[] { "WelraVia.JB.Options.OptionsBootstrap", "WelraVia.JB.Options.OptionsView" },
            ["LevelUp"] = new[] { "WelraVia.JB.LevelUp.LevelUpBootstrap", "WelraVia.JB.LevelUp.LevelUpView" },
        };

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
            EngineLoop.SceneNames = Scenes.Keys.ToArray();
        }

        static bool BuildScene(string name)
        {
            if (!Scenes.TryGetValue(name, out var entries))
            {
                Out.WriteLine("[host] no scene named \"" + name + "\"");
                return false;
            }
            var types = entries.Select(e => GameAssembly.GetType(e.TrimStart('-'))).ToArray();
            if (types[0] == null)
            {
                Out.WriteLine("[host] scene \"" + name + "\" isn't built yet");
                return false;
            }
            Out.WriteLine("[scene] " + name);
            EngineLoop.BuildScene(() =>
            {
                var root = new GameObject(name);
                root.AddComponent(types[0]);
                for (int i = 1; i < types.Length; i++)
                {
                    if (types[i] == null) continue;
                    var child = new GameObject(types[i].Name);
                    child.transform.SetParent(root.transform, false);
                    child.AddComponent(types[i]);
                    if (entries[i].StartsWith("-")) child.SetActive(false);
                }
            });
            return true;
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

        static strange.extensions.mediation.impl.View FindView(string name) =>
            Views().FirstOrDefault(v => v.GetType().Name == name || v.GetType().FullName == name)
            ?? throw new ArgumentException("no active view " + name);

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
                        target.GetType().GetProperty("text").SetValue(target, text);
                        break;
                    case "key":
                        EngineLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Arg(parts, 1)));
                        break;
                    case "wait":
                        EngineLoop.RunFor(float.Parse(Arg(parts, 1), CultureInfo.InvariantCulture));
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
