// Stand-in for Unity's coroutine scheduler and yield instructions (WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate,
// nested coroutines and IEnumerators, AsyncOperation, CustomYieldInstruction).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Here a coroutine yielding this resumes once per frame, just before Start and Update run,
    /// while Unity resumes it after each fixed-timestep update, which can come several times or not
    /// at all in one frame.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // Waits while keepWaiting is true (checked once a frame).
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Coroutines.Phase phase;
        internal int yieldFrame;
        internal float wakeTime;
        internal AsyncOperation op;
        internal List<Coroutine> waiters = new List<Coroutine>();
    }

    internal static class Coroutines
    {
        internal enum Phase { Frame, EndOfFrame, Fixed, Waiting }
        static List<Coroutine> all = new List<Coroutine>();

        internal static void Clear() { all.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy || !owner.gameObject.live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            all.Add(c);
            Advance(c);
            return c;
        }

        // Runs the routine to its next yield and decides when it goes on.
        static void Advance(Coroutine c)
        {
            while (true)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (c.done) return;
                if (!more) { Finish(c); return; }
                object y = c.routine.Current;
                c.op = null;
                c.phase = Phase.Frame;
                c.yieldFrame = Time.frameCount;
                c.wakeTime = 0f;
                if (y is WaitForSeconds w) c.wakeTime = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) c.phase = Phase.EndOfFrame;
                else if (y is WaitForFixedUpdate) c.phase = Phase.Fixed;
                else if (y is AsyncOperation a) c.op = a;
                else if (y is Coroutine || y is IEnumerator)
                {
                    Coroutine child = y as Coroutine ?? Start(c.owner, (IEnumerator)y);
                    if (child == null || child.done) continue;
                    c.phase = Phase.Waiting;
                    child.waiters.Add(c);
                }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            all.Remove(c);
            foreach (Coroutine w in c.waiters) if (!w.done) Advance(w);
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in all.ToArray())
                if (c.owner == (object)owner && match(c)) { c.done = true; all.Remove(c); }
        }

        // Resumes the coroutines waiting for this point of the frame.
        internal static void Run(Phase phase)
        {
            foreach (Coroutine c in all.ToArray())
            {
                if (c.done || c.phase != phase) continue;
                if (phase == Phase.Frame && (c.op != null ? !c.op.isDone : Time.frameCount <= c.yieldFrame || Time.time < c.wakeTime)) continue;
                Advance(c);
            }
        }
    }
}
