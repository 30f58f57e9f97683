// Stand-in for Unity's player loop: every started coroutine is stepped once a frame. null waits a
// frame, WaitForSeconds advances a virtual clock (nothing sleeps), WaitUntil polls, and a nested
// IEnumerator or Coroutine runs to its end before its parent goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float wakeTime;
        internal Coroutine waitingOn;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    /// <summary>The frame loop. The host (the example, the tests) calls RunUntilIdle.</summary>
    public static class Frames
    {
        public const float FrameTime = 1f / 60f;
        private static readonly List<Coroutine> running = new List<Coroutine>();

        /// <summary>Exceptions thrown by coroutines, logged as Unity logs them; the coroutine stops.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static bool Idle => running.Count == 0;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            running.Remove(co);
        }

        internal static void StopAll(MonoBehaviour owner) => running.Where(c => c.owner == (object)owner).ToList().ForEach(Stop);

        /// <summary>Runs one frame: each coroutine whose wait is over goes on to its next yield.</summary>
        public static void Step()
        {
            // Unlike Unity, whose Time.time follows the real clock, time here moves a fixed 1/60
            // second per Step.
            Time.time += FrameTime;
            // When every coroutine is sleeping on a WaitForSeconds, time jumps to the earliest
            // wake time, which Unity never does. With wake times 5.0 and 2.0 at time 1.0, time
            // becomes 2.0 and that coroutine resumes in this Step. A coroutine waiting on another
            // coroutine blocks the jump.
            if (running.Count > 0 && running.All(c => c.waitingOn == null && c.wakeTime > Time.time))
                Time.time = running.Min(c => c.wakeTime);
            foreach (Coroutine co in running.ToList())
            {
                if (co.done) continue;
                if (co.waitingOn != null)
                {
                    if (!co.waitingOn.done) continue;
                    co.waitingOn = null;
                }
                if (co.wakeTime > Time.time) continue;
                Advance(co);
            }
        }

        /// <summary>Runs frames until no coroutine is left (or maxFrames pass); true when idle.</summary>
        public static bool RunUntilIdle(int maxFrames = 200000)
        {
            for (int i = 0; i < maxFrames && running.Count > 0; i++) Step();
            return running.Count == 0;
        }

        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner is null || co.owner.destroyed) { Stop(co); return; }
                if (co.stack.Count == 0) { Stop(co); return; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Debug.LogException(e);
                    Stop(co);
                    return;
                }
                if (!more) { co.stack.Pop(); continue; }
                object current = top.Current;
                switch (current)
                {
                    case null:
                    // WaitForEndOfFrame resumes on the next Step just like null, not at the end of
                    // the same frame as in Unity.
                    case WaitForEndOfFrame _:
                        return;
                    case WaitForSeconds w:
                        co.wakeTime = Time.time + w.seconds;
                        return;
                    case Coroutine other:
                        if (other.done) continue;
                        co.waitingOn = other;
                        return;
                    case CustomYieldInstruction custom:
                        if (!custom.keepWaiting) continue;
                        co.stack.Push(custom);
                        return;
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    default:
                        return;
                }
            }
        }
    }
}
