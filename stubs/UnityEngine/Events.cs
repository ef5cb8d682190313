// Stand-in for the Unity engine's run-time events (UnityEvent, UnityAction); no inspector listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Holds the run-time listeners; Instantiate gives fields of this type a fresh instance.</summary>
    public abstract partial class UnityEventBase
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        protected void AddCall(Delegate call) { if (call != null) listeners.Add(call); }
        protected void RemoveCall(Delegate call) { listeners.RemoveAll(d => d.Equals(call)); }
        // A copy, so that a listener may add or remove listeners while the event runs.
        protected Delegate[] Calls() { return listeners.ToArray(); }
    }

    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { foreach (var d in Calls()) ((UnityAction)d)(); }
    }

    public partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { foreach (var d in Calls()) ((UnityAction<T0>)d)(arg0); }
    }
}
