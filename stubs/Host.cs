// Stand-in of the Unity engine (no registry serves it): the engine loop. Reset, Step, Prefab, Press
// and SetAxis are the host calls that Unity lacks; the rest is the engine's own work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int resumeFrame;
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Repeat> invokes = new List<Repeat>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int frame;

        // Empties the scene; objects in it compare equal to null from now on.
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            pendingDestroy.Clear();
            routines.Clear();
            invokes.Clear();
            LeanTween.tweens.Clear();
            Physics.touching.Clear();
            Input.Clear();
            Time.time = 0;
            frame = 0;
        }

        // A prefab stays out of the scene: it and its children get no messages and are not found.
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        // Presses a key, such as "joystick 1 button 0", down for the next frame only.
        public static void Press(string key) => Input.pressed.Add(key);

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>
        /// Unlike Unity, a frame here sends only Start, Update, invoked methods and coroutine
        /// steps; FixedUpdate and LateUpdate are never called.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            // Physics advances once per frame by that frame's deltaTime, unlike Unity, which steps
            // it in fixed intervals (0.02 s by default) that can run zero or several times in one
            // frame.
            Physics.Step(deltaTime);
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                if (!b.gameObject.alive || b.destroyed) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                if (b.gameObject.alive && !b.destroyed) Send(b, "Update");
            }
            foreach (Repeat r in invokes.ToList())
            {
                while (r.owner.gameObject.alive && !r.owner.destroyed && r.next <= Time.time)
                {
                    r.next += r.rate;
                    Send(r.owner, r.method);
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (frame >= r.resumeFrame && Time.time >= r.resumeAt) Advance(r);
            }
            LeanTween.Update(deltaTime);
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.alive).ToList();

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = m;
            }
            return m;
        }

        // Calls a message if the behaviour has it; an exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Send(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (!b.enabledNow)
            {
                b.enabledNow = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour b)
        {
            if (!b.enabledNow) return;
            b.enabledNow = false;
            Send(b, "OnDisable");
            routines.RemoveAll(r => r.owner == b);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.owner.gameObject.alive && !r.owner.destroyed && r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.resumeFrame = frame + 1;
            r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        // Copies an object with its children and components; public fields are copied, and each
        // renderer gets a material of its own.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = parent is null ? false : original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = f.GetValue(c);
                    // Unlike Unity's Instantiate, only public fields are copied, while Unity also
                    // copies private [SerializeField] ones. A field that points at an object
                    // inside the copied hierarchy still points at the original, where Unity would
                    // point it at the copy.
                    f.SetValue(n, value is Material m ? new Material { color = m.color } : value);
                }
                copy.Attach(n);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour b) Sleep(b);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject g = (GameObject)o;
            foreach (GameObject d in g.Subtree().ToList())
            {
                if (d.alive) d.components.OfType<MonoBehaviour>().ToList().ForEach(Sleep);
                d.destroyed = true;
                d.components.ForEach(x => x.destroyed = true);
                objects.Remove(d);
            }
            g.transform.parent?.children.Remove(g.transform);
        }
    }
}
