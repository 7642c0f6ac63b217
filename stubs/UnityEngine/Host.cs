// Stand-in for the Unity engine's player loop: scenes, Awake/OnEnable/Start/Update, Invoke, coroutines,
// prefab instantiation, persistent click calls and host input. The host (example/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances time by this fixed 1/64 second, unlike Unity, which uses the real
        /// elapsed time.
        /// </summary>
        public const float step = 1f / 64f;
        public static bool quit;
        public static List<string> asked = new List<string>();
        public static List<Exception> errors = new List<Exception>();
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(MonoBehaviour b, string m, float t)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(MonoBehaviour b, IEnumerator e, float t)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static int pending = -1;
        static bool building;

        public static void Register(int index, Action build)
        {
            builders[index] = build;
        }

        public static void Load(int index)
        {
            foreach (GameObject g in scene.ToArray())
            {
                if (g.transform.parent == null && !g.kept)
                {
                    Kill(g);
                }
            }
            Application.loadedLevel = index;
            building = true;
            builders[index]();
            building = false;
            foreach (GameObject g in scene.ToArray())
            {
                if (g.transform.parent == null)
                {
                    Refresh(g);
                }
            }
            Frame();
        }

        public static void Prefab(GameObject g)
        {
            g.inScene = false;
            scene.Remove(g);
            foreach (Transform c in g.transform.children)
            {
                Prefab(c.gameObject);
            }
        }

        public static void Frame()
        {
            Time.time += step;
            List<Behaviour> all = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in all.Where(b => b.live && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (Behaviour b in all.Where(b => b.live && b.started))
            {
                Send(b, "Update");
            }
            foreach (var i in invokes.Where(i => i.t <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.b)
                {
                    Send(i.b, i.m);
                }
            }
            foreach (var r in routines.Where(r => r.t <= Time.time).ToList())
            {
                routines.Remove(r);
                Step(r.b, r.e);
            }
            Input.down.Clear();
            Input.inputString = string.Empty;
            if (pending >= 0)
            {
                int p = pending;
                pending = -1;
                Load(p);
            }
        }

        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end && !quit)
            {
                Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
            Frame();
        }

        public static void Hold(KeyCode key, bool held)
        {
            if (held && Input.held.Add(key))
            {
                Input.down.Add(key);
            }
            if (!held)
            {
                Input.held.Remove(key);
            }
        }

        public static void Type(string text)
        {
            Input.inputString = text;
            Frame();
        }

        public static bool Click(string name)
        {
            GameObject g = Find(name);
            if (g == null)
            {
                return false;
            }
            Button b = g.GetComponent<Button>();
            if (b && b.enabled && b.interactable)
            {
                Call(b.onClick);
            }
            EventTrigger t = g.GetComponent<EventTrigger>();
            if (t)
            {
                Call(t.onClick);
            }
            Frame();
            return true;
        }

        public static GameObject Find(string name)
        {
            string[] p = name.Split('#');
            return Active().Where(g => g.name == p[0]).Skip(p.Length > 1 ? int.Parse(p[1]) - 1 : 0).FirstOrDefault();
        }

        public static string Show(string under)
        {
            GameObject top = string.IsNullOrEmpty(under) ? null : Find(under);
            List<GameObject> active = Active().ToList();
            StringBuilder sb = new StringBuilder();
            foreach (GameObject g in active)
            {
                int depth = 0;
                bool inside = top == null;
                for (Transform t = g.transform; t != null; t = t.parent, depth++)
                {
                    inside |= t.gameObject == top;
                }
                Text text = g.GetComponent<Text>();
                if (!inside || (text && text.text == string.Empty && g.transform.children.Count == 0))
                {
                    continue;
                }
                List<GameObject> same = active.FindAll(o => o.name == g.name);
                sb.Append(new string(' ', 2 * depth - 2)).Append(g.name);
                if (same.Count > 1)
                {
                    sb.Append('#').Append(same.IndexOf(g) + 1);
                }
                Image image = g.GetComponent<Image>();
                Animator anim = g.GetComponent<Animator>();
                AudioSource audio = g.GetComponent<AudioSource>();
                Vector3 p = g.transform.localPosition;
                if (p != Vector3.zero)
                {
                    sb.Append(" @").Append(p.x).Append(',').Append(p.y);
                }
                if (text && text.text != string.Empty)
                {
                    sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                }
                if (image && image.sprite)
                {
                    sb.Append(" [").Append(image.sprite.name).Append(']');
                }
                if (anim && anim.enabled && anim.state != string.Empty)
                {
                    sb.Append(" <").Append(anim.state).Append('>');
                }
                if (audio && audio.isPlaying && audio.clip)
                {
                    sb.Append(" playing ").Append(audio.clip.name).Append(audio.mute ? " (muted)" : string.Empty);
                }
                sb.AppendLine();
            }
            foreach (string a in asked)
            {
                sb.AppendLine("asked: " + a);
            }
            asked.Clear();
            return sb.ToString();
        }

        static IEnumerable<GameObject> Active()
        {
            return scene.Where(g => g.transform.parent == null).SelectMany(Tree).Where(g => g.activeInHierarchy);
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        static void Call(PersistentCall[] calls)
        {
            foreach (PersistentCall c in calls)
            {
                // The first public method with a matching name and parameter count is taken,
                // whatever its parameter type, whereas Unity binds a persistent call to one exact
                // signature.
                MethodInfo m = c.target.GetType().GetMethods().First(x => x.Name == c.method && x.GetParameters().Length == (c.argument == null ? 0 : 1));
                Run(() => m.Invoke(c.target, c.argument == null ? null : new[] { c.argument }));
            }
        }

        internal static void Refresh(GameObject g)
        {
            if (building || !g.inScene || g.destroyed)
            {
                return;
            }
            bool act = g.activeInHierarchy;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
            {
                if (act && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (!b.destroyed && b.live != (act && b.enabled))
                {
                    b.live = !b.live;
                    Send(b, b.live ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform c in g.transform.children.ToList())
            {
                Refresh(c.gameObject);
            }
        }

        internal static void Send(Behaviour b, string message)
        {
            for (System.Type t = b.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, System.Type.EmptyTypes);
                if (m != null)
                {
                    // The return value is dropped, so a Start or other message written as an
                    // IEnumerator never runs its body here, whereas Unity starts it as a
                    // coroutine.
                    Run(() => m.Invoke(b, null));
                    return;
                }
            }
        }

        static void Run(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Exception x = (e as TargetInvocationException)?.InnerException ?? e;
                errors.Add(x);
                Debug.LogError(x);
            }
        }

        internal static void Step(MonoBehaviour b, IEnumerator e)
        {
            if (!b || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            bool more = false;
            Run(() => more = e.MoveNext());
            if (more)
            {
                // Only WaitForSeconds delays the resume. Any other yielded value, a nested
                // IEnumerator included, resumes on the next frame, whereas Unity waits for a
                // nested coroutine to finish.
                routines.Add((b, e, Time.time + (e.Current is WaitForSeconds w ? w.seconds : 0f)));
            }
        }

        internal static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToList())
                {
                    Kill(c.gameObject);
                }
                g.transform.parentT?.children.Remove(g.transform);
                scene.Remove(g);
                g.components.ForEach(Kill);
            }
            else if (o is Behaviour b && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            o.destroyed = true;
        }

        internal static Object Clone(Object original)
        {
            GameObject g = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool was = building;
            building = true;
            GameObject copy = CopyTree(g, null, map);
            copy.name = g.name + "(Clone)";
            foreach (var kv in map.ToList())
            {
                if (kv.Key is Component)
                {
                    CopyFields(kv.Key, kv.Value, map);
                }
            }
            building = was;
            Refresh(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            GameObject n = new GameObject(g.name) { active = g.active };
            map[g] = n;
            map[g.transform] = n.transform;
            n.transform.SetParent(parent);
            foreach (Component c in g.components.Skip(1))
            {
                map[c] = n.Add((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform c in g.transform.children)
            {
                CopyTree(c.gameObject, n.transform, map);
            }
            return n;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (System.Type t = from.GetType(); t != null; t = t.BaseType)
            {
                // Private fields are copied too unless they are marked NonSerialized, whereas
                // Unity's Instantiate copies only serialized fields.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsNotSerialized)
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (map.TryGetValue(v, out object m) || v is Object)
            {
                return m ?? v;
            }
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++)
                {
                    n.SetValue(Remap(a.GetValue(i), map), i);
                }
                return n;
            }
            if (v.GetType().IsSerializable)
            {
                object n = RuntimeHelpers.GetUninitializedObject(v.GetType());
                // Registering the copy in the map makes fields that share one plain serializable
                // object share one copy, whereas Unity stores such objects inline and gives each
                // field its own copy.
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }

        /// <summary>
        /// Only public fields are filled here, whereas Unity also fills private fields marked
        /// SerializeField.
        /// </summary>
        internal static void Serialize(object c)
        {
            // As the engine's serializer does: a component's strings, arrays and [Serializable] classes are never null.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                System.Type t = f.FieldType;
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(c, string.Empty);
                }
                else if (t.IsArray)
                {
                    f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsSerializable && t.IsClass && !typeof(Object).IsAssignableFrom(t))
                {
                    f.SetValue(c, Activator.CreateInstance(t));
                }
            }
        }
    }

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
    }
}
