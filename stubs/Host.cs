// Stand-in only, not an engine name: the host's side of the engine stand-in. It registers the
// scenes' builders, loads the first scene, steps frames and presses keys, and holds the world:
// its objects, their messages, coroutines and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static bool loading;
        internal static int pending = -1;

        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wake;
        }

        #region Host side

        /// <summary>
        /// Drops every object, resets time and input, registers the scenes in build order and
        /// loads the first.
        /// </summary>
        public static void Begin(params (string name, Action build)[] buildOrder)
        {
            foreach (GameObject o in objects.ToArray())
            {
                Destroy(o);
            }
            routines.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Time.timeScale = 1f;
            Time.time = 0f;
            scenes.Clear();
            scenes.AddRange(buildOrder);
            Load(0);
        }

        // Runs frames for the given seconds of frame time, at least one.
        public static void Step(float seconds = 0f)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        #endregion

        /// <summary>
        /// Unity's frame also runs FixedUpdate, physics and LateUpdate. Here a frame sends only
        /// Start and Update and then advances coroutines, so a Rigidbody2D velocity moves nothing
        /// by itself.
        /// </summary>
        static void Frame()
        {
            // Unity measures real elapsed time. Here each frame is a fixed 1/60 s times timeScale,
            // so Step(1.1f) runs 66 frames, and at timeScale 0 neither time nor any WaitForSeconds
            // advances.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] live = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in live.Where(b => Runs(b) && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (Runs(behaviour) && behaviour.started)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy || Time.time >= routine.wake && !Advance(routine))
                {
                    routines.Remove(routine);
                }
            }
            Input.down.Clear();
            Input.up.Clear();
            if (pending >= 0)
            {
                Load(pending);
            }
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

        // Every object not kept goes, the scene is built, then its objects wake in build order.
        static void Load(int index)
        {
            pending = -1;
            foreach (GameObject o in objects.ToArray())
            {
                GameObject root = o;
                while (root.transform.parent != null)
                {
                    root = root.transform.parent.gameObject;
                }
                if (!root.kept)
                {
                    Destroy(o);
                }
            }
            int first = objects.Count;
            loading = true;
            Application.loadedLevel = index;
            scenes[index].build();
            loading = false;
            foreach (GameObject o in objects.GetRange(first, objects.Count - first))
            {
                foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!o.destroyed && o.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                }
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled)
            {
                Send(behaviour, "OnEnable");
            }
        }

        internal static void Activate(GameObject o, bool active)
        {
            foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active)
                {
                    Wake(behaviour);
                }
                else if (behaviour.awoken && behaviour.enabled)
                {
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in o.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static GameObject Clone(GameObject original, Vector3? position)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.position = position ?? original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            copy.transform.localScale = original.transform.localScale;
            // Unity copies the whole hierarchy with its serialized fields and points references
            // inside it at the copies. This stub copies only this object's components, skipping
            // its Transform, field by field. Children are therefore not cloned, and reference
            // fields still share the original's objects.
            foreach (Component part in original.components.Skip(1))
            {
                Component clone = (Component)part.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            if (!loading && copy.activeInHierarchy)
            {
                Activate(copy, true);
            }
            return copy;
        }

        internal static void Destroy(Object target)
        {
            if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else if (target is GameObject o && o)
            {
                o.destroyed = true;
                objects.Remove(o);
                o.components.ForEach(part => part.destroyed = true);
                o.transform.parent?.children.Remove(o.transform);
                foreach (Transform child in o.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs the routine to its next yield; WaitForSeconds counts in game time.
        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.wake = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        // Calls a message by name, private or public, with its argument when it takes one.
        internal static void Send(MonoBehaviour behaviour, string name, object argument = null)
        {
            if (behaviour.destroyed)
            {
                return;
            }
            (Type, string) key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception thrown by a message and carries on. Here the inner
                // exception is rethrown with its stack and reaches the caller of Step.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
