// Stand-in for Unity's player loop: the scene's objects, the life cycle, coroutines, animation events and
// the screen, which prints a line for each visible change in place of a renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        static List<Action> events = new List<Action>();

        // While the host builds the scene nothing is printed or woken, as when Unity loads a scene file.
        internal static bool Loading;

        internal static void Print(string line)
        {
            if (!Loading)
            {
                Console.WriteLine(line);
            }
        }

        // A line for a change to a component that is on screen.
        internal static void Show(Component component, string line)
        {
            if (component.gameObject != null && component.gameObject.activeInHierarchy)
            {
                Print(line);
            }
        }

        internal static void Loaded()
        {
            Loading = false;
            Live().ForEach(Awake);
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList())
            {
                if (Live(root.Tree()).Any(c => c is SpriteComponent || c is TextComponent))
                {
                    Shown(root, false);
                }
            }
        }

        static List<Component> Live(IEnumerable<GameObject> objects = null)
        {
            return (objects ?? Objects).Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
        }

        internal static void Shown(GameObject go, bool was)
        {
            if (go.activeInHierarchy == was)
            {
                return;
            }
            if (was)
            {
                Print("hide " + go.name);
                StopRoutines();
                return;
            }
            List<string> texts = Live(go.Tree()).OfType<TextComponent>().Where(t => t.text.Length > 0).Select(t => t.name + "=" + t.text).ToList();
            Print("show " + go.name + (texts.Count > 0 ? ": " + string.Join(", ", texts) : string.Empty));
            if (!Loading)
            {
                Live(go.Tree()).ForEach(Awake);
            }
        }

        internal static void Awake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
        }

        internal static void StopRoutines()
        {
            Routines.Where(r => !r.owner.isActiveAndEnabled).ToList().ForEach(r => r.done = true);
        }

        internal static void Later(Action action) { events.Add(action); }

        /// <summary>
        /// Of the life-cycle methods only Awake, Start and Update are called by name; Unity also
        /// calls OnEnable, OnDisable, LateUpdate, FixedUpdate and OnDestroy.
        /// </summary>
        internal static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.now += seconds;
            Time.deltaTime = seconds;
            List<Action> due = events;
            events = new List<Action>();
            List<MonoBehaviour> behaviours = Live().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList())
            {
                if (b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started).ToList())
            {
                if (b.isActiveAndEnabled)
                {
                    Call(b, "Update");
                }
            }
            foreach (Coroutine r in Routines.ToList())
            {
                // A coroutine whose behaviour is disabled but whose object is active is skipped
                // here and ended at the next StopRoutines; Unity goes on running it until the
                // object is deactivated or the coroutine is stopped.
                if (!r.done && r.owner.isActiveAndEnabled && r.Ready())
                {
                    r.Step();
                }
            }
            Routines.RemoveAll(r => r.done);
            due.ForEach(e => Run(e));
            Input.Clear();
        }

        // Calls a life-cycle method, or an event, by name, as Unity does by reflection.
        internal static void Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                Run(() => m.Invoke(target, args));
            }
        }

        // As in Unity, an exception is logged and the frame goes on.
        internal static bool Run(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return false;
            }
        }

        // A new scene: for the tests, which build one each.
        internal static void Reset()
        {
            Loading = true;
            Objects.Where(o => o.transform.parent == null).ToList().ForEach(Object.Destroy);
            Objects.Clear();
            Routines.Clear();
            events.Clear();
            Time.now = 0;
            Time.frameCount = 0;
            PlayerPrefs.Load();
            AudioListener.pause = false;
            Application.quitting = false;
            Social.Clear();
            Input.Clear();
        }
    }
}
