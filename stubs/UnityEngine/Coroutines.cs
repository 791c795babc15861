// Stand-in for Unity's coroutine scheduler and yield instructions: yield null, WaitForSeconds (scaled game time), WaitForEndOfFrame, a nested Coroutine or IEnumerator (waited for), AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        /// <summary>
        /// Progress stays 0 and then jumps to 1 on Complete, while Unity reports values in between
        /// during a load.
        /// </summary>
        public float progress { get; private set; }
        internal void Complete() { isDone = true; progress = 1f; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        // what it waits for
        internal int readyFrame;
        internal double readyTime;
        internal bool endOfFrame;
        internal Coroutine child, waiter;
        internal AsyncOperation op;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static int lastEndOfFrame = -1;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            running.Add(co);
            Step(co);
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running) if (co.owner == owner) co.done = true;
        }

        internal static void Clear() { running.Clear(); lastEndOfFrame = -1; }

        static void Step(Coroutine co)
        {
            StepOnce(co);
            // a parent waiting on a finished child goes on at once, as in Unity
            var w = co.done ? co.waiter : null;
            if (w != null && !w.done && w.child == co && !w.owner.destroyed && w.owner.go.activeInHierarchy) Step(w);
        }

        static void StepOnce(Coroutine co)
        {
            co.child = null; co.op = null; co.endOfFrame = false; co.readyTime = 0;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
                return;
            }
            if (co.done) return;
            int frame = Time.frameCount;
            co.readyFrame = frame + 1;
            switch (co.routine.Current)
            {
                case WaitForSeconds w:
                    co.readyTime = Time.timeD + w.seconds;
                    break;
                case WaitForEndOfFrame _:
                    co.endOfFrame = true;
                    co.readyFrame = lastEndOfFrame == frame ? frame + 1 : frame;
                    break;
                case Coroutine c:
                    co.child = c;
                    c.waiter = co;
                    co.readyFrame = 0;
                    break;
                case AsyncOperation op:
                    co.op = op;
                    co.readyFrame = 0;
                    break;
                case IEnumerator nested:
                    co.child = co.owner.StartCoroutine(nested);
                    if (co.child != null) co.child.waiter = co;
                    co.readyFrame = 0;
                    break;
            }
        }

        static bool Ready(Coroutine co, bool endPhase)
        {
            if (co.endOfFrame != endPhase) return false;
            if (Time.frameCount < co.readyFrame) return false;
            if (co.readyTime > 0 && Time.timeD + 1e-6 < co.readyTime) return false;
            if (co.child != null && !co.child.done) return false;
            if (co.op != null && !co.op.isDone) return false;
            return true;
        }

        internal static void RunPhase(bool endPhase)
        {
            foreach (var co in running.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, endPhase)) Step(co);
            }
            if (endPhase) lastEndOfFrame = Time.frameCount;
            running.RemoveAll(c => c.done);
        }
    }
}
