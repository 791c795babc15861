// Stand-in for Unity's Animator, AnimatorStateInfo and StateMachineBehaviour: the Animator keeps its parameters, speed and the state asked for; running a controller (states, transitions, clip events, state behaviours) is left to the runner installed in EngineLoop.AnimatorRunner.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();

        public float speed = 1f;
        /// <summary>The controller it plays (set by the prefab); played by the runner in EngineLoop.AnimatorRunner.</summary>
        public RuntimeAnimatorController runtimeAnimatorController;

        /// <summary>For the controller runner: the state last asked for by Play (layer, normalized time), or set by the runner.</summary>
        [NonSerialized] public string CurrentState;
        [NonSerialized] public int CurrentLayer;
        [NonSerialized] public float CurrentNormalizedTime;
        /// <summary>For the controller runner: its own per-animator data.</summary>
        [NonSerialized] public object RunnerState;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out var v) ? v : 0; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }

        /// <summary>For the controller runner: true if the trigger was set; it is used up.</summary>
        public bool ConsumeTrigger(string name) { return triggers.Remove(name); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            CurrentState = stateName;
            CurrentLayer = layer < 0 ? 0 : layer;
            CurrentNormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        public AnimatorStateInfo(string stateName, float normalizedTime, float length)
        {
            this.stateName = stateName;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public float normalizedTime { get; }
        public float length { get; }
        public bool IsName(string name) { return stateName == name; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
