// Stand-in for the Unity engine: the player loop that a Unity build runs, driven by the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        static readonly Dictionary<Object, double> Destroys = new Dictionary<Object, double>(ReferenceEqualityComparer.Instance);
        static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static bool Loading;
        internal static string PendingScene;

        /// <summary>Builds the scene: creates its objects and gives them their values, as a Unity scene file does.</summary>
        public static Action Builder;
        public static string SceneName = "Main";

        /// <summary>Makes a prefab: an asset that gets no callbacks until instantiated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.IsAsset = true;
            return go;
        }

        /// <summary>Destroys every object, builds the scene anew, then wakes it in the order it was built.</summary>
        public static void LoadScene()
        {
            foreach (var go in Objects.ToList()) Object.Destroy(go);
            Destroys.Clear();
            Coroutines.Clear();
            PendingScene = null;
            Loading = true;
            try { Builder(); }
            finally { Loading = false; }
            foreach (var c in Components.ToList()) c.TryWake();
        }

        /// <summary>One frame in Unity's order: Start, Update, coroutines, delayed destroys, scene load.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Components made during a Start are started in the same pass.
            for (int i = 0; i < Components.Count; i++)
            {
                var c = Components[i];
                if (c.Live && c.Awoken && !c.Started) { c.Started = true; c.Call("Start"); }
            }
            foreach (var c in Components.ToList())
                if (c.Live && c.Started) c.Call("Update");
            foreach (var co in Coroutines.ToList())
                if (co.Owner.Destroyed) Coroutines.Remove(co);
                else if (co.Owner.Live && Time.time >= co.ResumeAt) Step(co);
            foreach (var d in Destroys.Where(d => d.Value <= Time.time).ToList())
            {
                Destroys.Remove(d.Key);
                Object.Destroy(d.Key);
            }
            if (PendingScene != null) LoadScene();
        }

        /// <summary>Sends OnApplicationPause to every live component, as a phone does going to the background and back.</summary>
        public static void Pause(bool pause)
        {
            foreach (var c in Components.ToList())
                if (c.Live) c.Call("OnApplicationPause", pause);
        }

        internal static void DestroyLater(Object obj, float t)
        {
            double at = Time.time + t;
            if (!Destroys.TryGetValue(obj, out var earlier) || at < earlier) Destroys[obj] = at;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { Owner = owner, Routine = routine };
            Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner) => Coroutines.RemoveAll(co => co.Owner == owner);

        static void Step(Coroutine co)
        {
            if (!co.Routine.MoveNext()) { Coroutines.Remove(co); return; }
            co.ResumeAt = co.Routine.Current is WaitForSeconds w ? Time.time + w.Seconds : Time.time;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal double ResumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
        internal static double time;
    }
}
