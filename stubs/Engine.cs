// Stand-in for Unity's player loop and scene manager. A frame calls Awake on the behaviours that are
// new on active objects, then their Start, then takes the start's input, then calls Update on every
// enabled behaviour of an active object, then resumes the coroutines and invokes that are due in
// scaled time. A load asked for during the frame happens at its end: the scene's objects go, with
// their coroutines, invokes and tweens, and Scenes builds the next one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static string scene, next;
        public static bool quit;
        public static double time;
        static readonly List<(IEnumerator routine, double at)> routines = new List<(IEnumerator, double)>();
        public static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();

        public static void Load(string name)
        {
            objects = new List<GameObject>();
            routines.Clear();
            invokes.Clear();
            scene = name;
            next = null;
            Console.WriteLine("scene " + name);
            Scenes.Build(name);
        }

        /// <summary>Any object of the scene by name, hidden ones too.</summary>
        public static GameObject Get(string name) => objects.FirstOrDefault(o => o.name == name)
            ?? throw new ArgumentException(name + " is not in " + scene);

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds * 60); frames > 0 && !quit; frames--)
                Frame();
        }

        /// <summary>Runs one frame; input, such as a tap, comes after the Start calls and before Update.</summary>
        public static void Frame(Action input = null)
        {
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            var fresh = Behaviours().Where(b => !b.awoken).ToList();
            foreach (var behaviour in fresh)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in fresh)
                Call(behaviour, "Start");
            input?.Invoke();
            foreach (var behaviour in Behaviours())
                if (behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.gameObject.components.Contains(behaviour))
                    Call(behaviour, "Update");
            foreach (var due in routines.Where(r => r.at <= time).ToList())
            {
                routines.Remove(due);
                Step(due.routine);
            }
            foreach (var due in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(due);
                Call(due.owner, due.method);
            }
            if (next != null)
                Load(next);
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Runs a coroutine up to its next yield, and keeps it until its wait is over.</summary>
        public static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        /// <summary>Calls a method by name, private ones too, if the behaviour has it; one that
        /// returns IEnumerator runs as a coroutine.</summary>
        public static void Call(MonoBehaviour behaviour, string method, object value = null)
        {
            var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null)
                return;
            var result = found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null,
                found.GetParameters().Length == 0 ? null : new[] { value }, null);
            if (result is IEnumerator routine)
                behaviour.StartCoroutine(routine);
        }
    }
}
