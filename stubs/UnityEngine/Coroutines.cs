// Stand-in for the Unity engine (UnityEngine): coroutines, yield instructions, Invoke scheduling. Not the real engine.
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
    /// <summary>
    /// Nothing special is done for this instruction: a coroutine yielding it resumes in the next
    /// frame's coroutine pass after Update, like yield null, whereas Unity resumes it right after
    /// the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal object wait;
        internal float resumeAt;
        internal int waitFrame;
        internal bool done;
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public int priority;
        /// <summary>
        /// Neither priority nor allowSceneActivation is read here: a queued load always completes
        /// at the start of the next frame, whereas Unity holds a load at 0.9 progress while
        /// allowSceneActivation is false.
        /// </summary>
        public bool allowSceneActivation = true;
        internal void Complete() { isDone = true; progress = 1f; }
        internal static AsyncOperation Done() { AsyncOperation a = new AsyncOperation(); a.Complete(); return a; }
    }

    public static partial class Engine
    {
        internal class InvokeEntry { public MonoBehaviour owner; public string method; public float at, repeat; }
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { owner = mb, root = routine, methodName = methodName };
            if (routine == null) { co.done = true; return co; }
            if (mb.go == null || !mb.go.inScene || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }
        static void Step(Coroutine co)
        {
            while (true)
            {
                bool more;
                try { more = co.root.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; }
                if (!more || co.done)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    // a coroutine waiting on this one goes on at once, as in Unity
                    foreach (Coroutine w in coroutines.ToArray()) if (w.wait == co && !w.done) Step(w);
                    return;
                }
                object y = co.root.Current;
                co.waitFrame = Time.frameCount;
                co.wait = y;
                if (y is IEnumerator)
                {
                    Coroutine sub = StartCoroutine(co.owner, (IEnumerator)y, null);
                    if (sub.done) continue;
                    co.wait = sub;
                }
                else if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (Time.frameCount <= co.waitFrame) return false;
            if (w is WaitForSeconds) return Time.time + 1e-4f >= co.resumeAt;
            return true;
        }
        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == mb && which(co)) { co.done = true; coroutines.Remove(co); }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, at = Time.time + time, repeat = repeat });
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (Time.time + 1e-4f < e.at) continue;
                if (e.repeat > 0) e.at += e.repeat; else invokes.Remove(e);
                if (FindMethod(e.owner.GetType(), e.method, null) == null)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(e.owner, e.method, null);
            }
        }
    }
}
