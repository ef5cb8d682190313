// Stand-in for the Unity engine's MonoBehaviour: coroutines, yield instructions, Invoke/InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();

        sealed class Invocation { public MonoBehaviour mb; public string name; public double next, rate; }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in running.ToArray()) if (co.owner == this) co.Finish();
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.Finish(); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.Finish();
                    // Whoever waits on this coroutine resumes in the same frame.
                    foreach (Coroutine p in running.ToArray()) if (!p.done && p.wait == co && Alive(p.owner)) Advance(p);
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator e && !(y is CustomYieldInstruction)) { co.stack.Push(e); continue; }
                co.wait = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.until = Time.now + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return co.frame < Time.frameCount && Time.now + Time.Eps >= co.until;
                case Coroutine c: return c.done;
                case CustomYieldInstruction c: return !c.keepWaiting;
                default: return co.frame < Time.frameCount;
            }
        }

        // The host's coroutine pass (after Update) and end-of-frame pass.
        internal static void RunCoroutines(bool endOfFrame)
        {
            running.RemoveAll(c => c.done);
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done || !Alive(co.owner)) continue;
                if (endOfFrame ? co.wait is WaitForEndOfFrame : Ready(co)) Advance(co);
            }
        }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) => invokes.Add(new Invocation { mb = this, name = methodName, next = Time.now + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Invocation { mb = this, name = methodName, next = Time.now + time, rate = repeatRate });
        public void CancelInvoke() => invokes.RemoveAll(i => i.mb == this);
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.mb == this && i.name == methodName);

        internal static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (!Alive(i.mb)) { invokes.Remove(i); continue; }
                if (Time.now + Time.Eps < i.next) continue;
                // A negative repeatRate makes InvokeRepeating a single call here, and a zero or
                // tiny one is raised to 1e-6 seconds; Unity instead rejects a repeat rate that
                // small with an exception.
                if (i.rate < 0) invokes.Remove(i); else i.next += Math.Max(i.rate, 1e-6);
                if (!Msg.Call(i.mb, i.name)) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
            }
        }

        internal static void ResetAll() { running.Clear(); invokes.Clear(); }
    }

    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
        internal void Finish() { done = true; stack.Clear(); }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
}
