// Stand-in for Unity's animator controller asset (RuntimeAnimatorController) and its playback: the controller is a plain data file (states with their clip length, clip events and StateMachineBehaviours; transitions with parameter conditions), played once a frame for each active, enabled Animator that has one: a transition whose conditions hold is taken, the state's time runs at Animator.speed, each clip event whose time is passed is sent to the scripts on the Animator's object, and the state's behaviours get OnStateEnter/Update/Exit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    // File: { "entry": "Idle",
    //         "states": [ { "name": "Attack", "length": 1.0, "events": [ { "function": "Attack", "time": 0.5 } ], "behaviours": [ "TypeName" ] } ],
    //         "transitions": [ { "from": "Walk" (or "Any"), "to": "Attack", "conditions": [ { "parameter": "SomeOneInRange", "mode": "If|IfNot|Equals|NotEqual|Greater|Less", "threshold": 0 } ] } ] }
    // Transitions are tried in file order; the first whose conditions all hold is taken. A state's time is in clip lengths (seconds at speed 1).
    public class RuntimeAnimatorController : Object
    {
        public class ClipEvent { public string function { get; set; } public float time { get; set; } }
        public class State
        {
            public string name { get; set; }
            public float length { get; set; } = 1f;
            public List<ClipEvent> events { get; set; } = new List<ClipEvent>();
            public List<string> behaviours { get; set; } = new List<string>();
        }
        public class Condition
        {
            public string parameter { get; set; }
            public string mode { get; set; }
            public float threshold { get; set; }
        }
        public class Transition
        {
            public string from { get; set; }
            public string to { get; set; }
            public List<Condition> conditions { get; set; } = new List<Condition>();
        }

        public string entry { get; set; }
        public List<State> states { get; set; } = new List<State>();
        public List<Transition> transitions { get; set; } = new List<Transition>();

        static RuntimeAnimatorController() { EngineLoop.AnimatorRunner = Play; }

        internal static RuntimeAnimatorController Parse(TextAsset text, string name)
        {
            if (text == null) return null;
            var c = JsonSerializer.Deserialize<RuntimeAnimatorController>(text.text, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            c.name = name;
            return c;
        }

        // ---- playback (per Animator: the state, its time and its behaviour instances) ----
        class Playing
        {
            public string state;
            public float time;
            public readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        }

        static readonly Dictionary<string, Type> behaviourTypes = new Dictionary<string, Type>();

        static void Play(Animator a)
        {
            var c = a.runtimeAnimatorController;
            if (c == null) return;
            var p = a.RunnerState as Playing;
            if (p == null) a.RunnerState = p = new Playing();
            if (p.state == null || a.CurrentState != p.state)
                Enter(a, c, p, a.CurrentState ?? c.entry, p.state == null && a.CurrentState == null ? 0f : a.CurrentNormalizedTime);
            else
            {
                var t = c.transitions.FirstOrDefault(x => (x.from == p.state || x.from == "Any" && x.to != p.state) && x.conditions.All(k => Holds(a, k)));
                if (t != null) Enter(a, c, p, t.to, 0f);
            }
            var state = c.states.First(s => s.name == p.state);
            float before = p.time;
            p.time += Time.deltaTime * a.speed / Math.Max(state.length, 1e-4f);
            foreach (var e in state.events)
                for (var k = Math.Floor(before - e.time) + 1; k + e.time <= p.time && a.CurrentState == p.state; k++)
                    if (k + e.time > before && !a.destroyed && a.gameObject.activeInHierarchy) a.gameObject.SendMessage(e.function);
            if (a.CurrentState != p.state) return;
            foreach (var b in Behaviours(p, state)) b.OnStateUpdate(a, Info(p, state), 0);
        }

        static void Enter(Animator a, RuntimeAnimatorController c, Playing p, string to, float time)
        {
            if (p.state != null)
            {
                var old = c.states.First(s => s.name == p.state);
                foreach (var b in Behaviours(p, old)) b.OnStateExit(a, Info(p, old), 0);
            }
            var state = c.states.FirstOrDefault(s => s.name == to);
            if (state == null) { Debug.LogError("Animator.GotoState: State could not be found (" + to + ")"); state = c.states.First(s => s.name == c.entry); }
            p.state = a.CurrentState = state.name;
            p.time = a.CurrentNormalizedTime = time;
            foreach (var b in Behaviours(p, state)) b.OnStateEnter(a, Info(p, state), 0);
        }

        static bool Holds(Animator a, Condition k)
        {
            switch (k.mode)
            {
                case "If": return a.GetBool(k.parameter);
                case "IfNot": return !a.GetBool(k.parameter);
                case "Equals": return a.GetInteger(k.parameter) == (int)k.threshold;
                case "NotEqual": return a.GetInteger(k.parameter) != (int)k.threshold;
                case "Greater": return a.GetInteger(k.parameter) > k.threshold;
                case "Less": return a.GetInteger(k.parameter) < k.threshold;
                default: throw new ArgumentException("unknown condition mode " + k.mode);
            }
        }

        static AnimatorStateInfo Info(Playing p, State s) { return new AnimatorStateInfo(s.name, p.time, s.length); }

        static List<StateMachineBehaviour> Behaviours(Playing p, State s)
        {
            if (p.behaviours.TryGetValue(s.name, out var list)) return list;
            return p.behaviours[s.name] = s.behaviours.Select(n => (StateMachineBehaviour)Activator.CreateInstance(BehaviourType(n))).ToList();
        }

        static Type BehaviourType(string name)
        {
            if (behaviourTypes.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(x => { try { return x.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(y => y != null).ToArray(); } })
                .FirstOrDefault(x => typeof(StateMachineBehaviour).IsAssignableFrom(x) && (x.Name == name || x.FullName == name))
                ?? throw new ArgumentException("no StateMachineBehaviour " + name);
            return behaviourTypes[name] = t;
        }
    }
}
