// Stand-in for UnityEngine.Events: UnityEvent with persistent listeners (switched by state) and runtime ones.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    public abstract class UnityEventBase
    {
        internal readonly List<UnityAction> persistent = new List<UnityAction>();
        internal readonly List<UnityEventCallState> states = new List<UnityEventCallState>();

        /// <summary>What a scene stores with the event: a listener the event calls while its state is not Off.</summary>
        public void AddPersistentListener(UnityAction call, UnityEventCallState state)
        {
            persistent.Add(call);
            states.Add(state);
        }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            states[index] = state;
        }

        protected void InvokePersistent()
        {
            for (int i = 0; i < persistent.Count; i++)
            {
                // Any state but Off runs here, while in Unity a RuntimeOnly listener does not run
                // in the editor outside play mode.
                if (states[i] != UnityEventCallState.Off)
                {
                    persistent[i]();
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
