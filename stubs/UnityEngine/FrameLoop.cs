// Stand-in for the Unity engine: the player loop (Start/Update, coroutine steps, end-of-frame
// destroys) with a fixed time step, and the yield instructions the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal Task task = Task.CompletedTask;
        public bool isDone => task.IsCompleted;
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> ready;
        internal bool finished;
        internal Coroutine(MonoBehaviour owner) { this.owner = owner; }
    }

    /// <summary>Runs frames the way Unity's player loop does, for hosts and tests.</summary>
    public static class FrameLoop
    {
        public const float Step = 0.1f;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner);
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner).ToList()) Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.finished = true;
            coroutines.Remove(c);
        }

        /// <summary>Runs the coroutine to its next yield and sets what it waits for.</summary>
        static void Advance(Coroutine c)
        {
            while (!c.finished)
            {
                bool moved;
                try { moved = c.stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.finished) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = c.stack.Peek().Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                float until = Time.time + (y is WaitForSeconds w ? w.seconds : 0f);
                int frame = frameCount;
                c.ready = y switch
                {
                    WaitForSeconds => () => Time.time >= until && frameCount > frame,
                    AsyncOperation op => () => op.isDone,
                    Coroutine other => () => other.finished,
                    _ => () => frameCount > frame,
                };
                return;
            }
        }

        static int frameCount;

        /// <summary>One frame: Start then Update of active behaviours, coroutine steps, destroys.</summary>
        public static void RunFrame()
        {
            frameCount++;
            foreach (var b in behaviours.ToList())
            {
                if (!b.enabled) continue;
                if (!b.started) { b.started = true; b.SendMessage("Start"); }
                if (b.enabled) b.SendMessage("Update");
            }
            foreach (var c in coroutines.ToList())
            {
                if (!c.owner) { Finish(c); continue; }
                if (!c.finished && c.ready()) Advance(c);
            }
            foreach (var o in pendingDestroy.ToList())
                if (o is GameObject g) g.DestroyNow(); else o.destroyed = true;
            pendingDestroy.Clear();
            Time.time += Step;
        }

        /// <summary>Runs frames until no coroutine waits (at most maxFrames); while web requests are pending, frames pace themselves on them.</summary>
        public static void RunUntilIdle(int maxFrames = 5000)
        {
            for (int i = 0; i < maxFrames && (coroutines.Count > 0 || i == 0); i++)
            {
                var current = coroutines.Select(c => c.stack.Peek().Current).ToList();
                var waits = current.OfType<AsyncOperation>().Where(o => !o.isDone).Select(o => o.task).ToArray();
                if (waits.Length > 0) Task.WaitAny(waits, current.All(y => y is AsyncOperation || y is Coroutine) ? 30000 : 5);
                RunFrame();
            }
        }

        /// <summary>Destroys every object and forgets all state, so that a new scene can be built.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList()) if (g.transform.parent == null) g.DestroyNow();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Time.time = 0;
        }
    }
}
