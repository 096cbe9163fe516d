// Stand-in for the Unity engine: events with persistent listeners (UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

    public class UnityEvent<T0>
    {
        readonly List<(Action Call, UnityEventCallState State)> Persistent = new List<(Action, UnityEventCallState)>();

        /// <summary>A listener as the scene sets it up, in the inspector.</summary>
        public void AddPersistentListener(Action call) => Persistent.Add((call, UnityEventCallState.RuntimeOnly));

        public void SetPersistentListenerState(int index, UnityEventCallState state) =>
            Persistent[index] = (Persistent[index].Call, state);

        /// <summary>Calls every listener whose state is not Off.</summary>
        public void Invoke(T0 arg)
        {
            foreach (var (call, state) in Persistent.ToArray())
                if (state != UnityEventCallState.Off) call();
        }
    }
}
