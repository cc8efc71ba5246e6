// Stand-in for Unity's coroutine machinery and yield instructions (WaitForSeconds, WaitUntil, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps straight from 0 to 1 in this stub, whereas Unity reports intermediate
        /// values while the operation runs.
        /// </summary>
        public virtual float progress { get { return isDone ? 1f : 0f; } }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Frame, Fixed, EndOfFrame }
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator Root;
        internal readonly string MethodName;
        internal bool done;
        object wait;
        int setFrame;
        float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Root = routine;
            MethodName = Host.IteratorMethodName(routine);
            stack.Push(routine);
        }

        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        // 조건이 예외를 던지면 기록하고 이 코루틴을 멈춘다
        bool KeepWaiting(CustomYieldInstruction c)
        {
            try { return c.keepWaiting; }
            catch (Exception e) { Host.LogException(e); Stop(); return true; }
        }

        internal bool Ready(Phase phase)
        {
            if (done) return false;
            switch (wait)
            {
                case WaitForFixedUpdate _: return phase == Phase.Fixed && Time.frameCount > setFrame;
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                default:
                    if (phase != Phase.Frame) return false;
                    switch (wait)
                    {
                        case null: return Time.frameCount > setFrame;
                        case WaitForSeconds _: return Time.time >= until;
                        case CustomYieldInstruction c: return !KeepWaiting(c) && !done;
                        case Coroutine co: return co.done;
                        case AsyncOperation op: return op.isDone;
                        default: return Time.frameCount > setFrame;
                    }
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.LogException(e); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                // Unity는 양보된 CustomYieldInstruction을 그 자리에서 한 번 묻는다: 기다릴 게 없으면 같은 프레임에 이어 가고, 실시간 대기는 지금부터 센다
                if (y is CustomYieldInstruction cy)
                {
                    bool keep = KeepWaiting(cy);
                    if (done) return;
                    if (!keep) continue;
                }
                wait = y;
                setFrame = Time.frameCount;
                if (y is WaitForSeconds ws) until = Time.time + ws.seconds;
                return;
            }
        }
    }
}
