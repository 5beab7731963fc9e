// Stand-in for the Unity engine: MonoBehaviour with coroutines and Invoke, and the yield instructions.
// Messages (Awake, Start, Update, ...) are found by name and called by Engine in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_enabledCalled;
        internal List<Coroutine> m_coroutines = new List<Coroutine>();
        internal List<Engine.InvokeEntry> m_invokes = new List<Engine.InvokeEntry>();

        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var r = Engine.Call(this, methodName, value == null ? Array.Empty<object>() : new[] { value }) as IEnumerator;
            return r == null ? null : Engine.StartCoroutine(this, r, methodName);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in m_coroutines.ToArray()) if (c.Root == routine) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (var c in m_coroutines.ToArray()) if (c.MethodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in m_coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) => m_invokes.Add(new Engine.InvokeEntry { Method = methodName, Due = Time.time + time, Rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => m_invokes.Add(new Engine.InvokeEntry { Method = methodName, Due = Time.time + time, Rate = repeatRate });
        public void CancelInvoke() => m_invokes.Clear();
        public void CancelInvoke(string methodName) => m_invokes.RemoveAll(i => i.Method == methodName);
        public bool IsInvoking() => m_invokes.Count > 0;
        public bool IsInvoking(string methodName) => m_invokes.Exists(i => i.Method == methodName);
    }

    public partial class YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction { internal readonly float m_seconds; public WaitForSeconds(float seconds) { m_seconds = seconds; } }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => !m_predicate();
    }
    public sealed partial class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => m_predicate();
    }
    public partial class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_until;
        public WaitForSecondsRealtime(float time) { m_until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < m_until;
    }

    /// <summary>An operation a coroutine can wait on; it is done once <see cref="isDone"/> is true.</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        bool m_done;
        Action<AsyncOperation> m_completed;
        public virtual bool isDone => m_done;
        /// <summary>
        /// progress can be set from outside in this stub. In Unity it is read-only.
        /// </summary>
        public float progress { get; set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { m_completed += value; if (isDone) value(this); }
            remove { m_completed -= value; }
        }
        protected internal void Complete() { m_done = true; progress = 1f; m_completed?.Invoke(this); }
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal MonoBehaviour m_owner;
        internal object m_wait;
        internal float m_waitUntil;
        internal int m_readyFrame;
        internal bool m_done, m_endOfFrame;
        internal IEnumerator Root;
        internal string MethodName;
        internal void Stop() { m_done = true; m_owner?.m_coroutines.Remove(this); }
    }
}
