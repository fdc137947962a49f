// Stand-in for the Unity engine: the host's side of it (the frame loop, scenes, prefabs, messages, clones).
// Only the start (player/) and the tests call Engine; the game's scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        private class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        public static float frameStep = 1f / 30f;

        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Invocation> s_Invokes = new List<Invocation>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
        private static readonly List<UI.GridLayoutGroup> s_DirtyLayouts = new List<UI.GridLayoutGroup>();
        private static string s_SceneToLoad;
        internal static int prefabDepth;
        private static int s_SuspendAwake;

        public static string sceneName { get; private set; }
        public static bool quitRequested { get; private set; }
        public static Exception lastException { get; private set; }

        public static IList<GameObject> roots { get { return s_Roots.ToArray(); } }

        // ---- scenes and prefabs ----

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        public static bool HasScene(string name) { return s_Scenes.ContainsKey(name); }

        // Objects created inside this scope are prefab templates: outside every scene, with no messages.
        public static IDisposable BuildPrefab()
        {
            prefabDepth++;
            return new Scope(() => prefabDepth--);
        }

        private class Scope : IDisposable
        {
            private Action m_End;
            public Scope(Action end) { m_End = end; }
            public void Dispose() { m_End?.Invoke(); m_End = null; }
        }

        // Loads a scene at once: every root that DontDestroyOnLoad did not keep goes, the scene is built, and
        // its objects get Awake once the whole scene stands.
        public static void LoadScene(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            s_SceneToLoad = null;
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!root.persistent) DestroyNow(root);
            }
            sceneName = name;
            s_SuspendAwake++;
            try
            {
                s_Scenes[name]();
            }
            finally
            {
                s_SuspendAwake--;
            }
            foreach (GameObject root in s_Roots.ToArray()) AwakeTree(root);
        }

        internal static void RequestLoad(string name) { s_SceneToLoad = name; }

        // ---- the frame loop ----

        public static void Step()
        {
            // The frame runs only Start, Update, due Invokes and due destroys; unlike Unity, the
            // loop never calls FixedUpdate, LateUpdate, OnEnable or OnDisable.
            Time.Advance(frameStep);
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start", new object[0]);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Runs(b)) Call(b, "Update", new object[0]);
            }
            foreach (Invocation inv in s_Invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray())
            {
                s_Invokes.Remove(inv);
                if (inv.target != null) Call(inv.target, inv.method, new object[0]);
            }
            foreach (KeyValuePair<Object, float> d in s_PendingDestroys.Where(p => p.Value <= Time.time).ToArray())
            {
                s_PendingDestroys.Remove(d);
                DestroyNow(d.Key);
            }
            Render();
            if (s_SceneToLoad != null) LoadScene(s_SceneToLoad);
            Input.EndFrame();
        }

        // Before drawing, as Unity does: root canvases are fitted to the screen, and the layout groups whose
        // children changed lay them out, unless they were destroyed this frame.
        private static void Render()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                foreach (Canvas canvas in root.GetComponentsInChildren<Canvas>(true))
                {
                    if (canvas.isRootCanvas) canvas.FitToScreen();
                }
            }
            foreach (UI.GridLayoutGroup grid in s_DirtyLayouts.ToArray())
            {
                if (grid != null) grid.Layout();
            }
            s_DirtyLayouts.Clear();
        }

        internal static void MarkLayout(UI.GridLayoutGroup grid)
        {
            if (!s_DirtyLayouts.Contains(grid)) s_DirtyLayouts.Add(grid);
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameStep));
            for (int i = 0; i < frames && !quitRequested; i++) Step();
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in s_Roots.ToArray()) Collect(root, list);
            return list;
        }

        private static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.m_ActiveSelf || go.destroyed) return;
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
            }
            foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, list);
        }

        // ---- input, pause and quit, for the host ----

        public static void SetPointer(Vector3 screenPosition, bool held) { Input.SetPointer(screenPosition, held); }

        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        public static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, message, args);
        }

        internal static void Quit()
        {
            SendToAll("OnApplicationQuit");
            quitRequested = true;
        }

        // Destroys every object, kept ones too, and clears the clock, the input and the pending work.
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray()) DestroyNow(root);
            s_Roots.Clear();
            s_PendingDestroys.Clear();
            s_Invokes.Clear();
            s_DirtyLayouts.Clear();
            s_SceneToLoad = null;
            sceneName = null;
            quitRequested = false;
            lastException = null;
            prefabDepth = 0;
            s_SuspendAwake = 0;
            Time.Reset();
            Input.Reset();
        }

        // ---- roots ----

        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static int RootIndex(GameObject go) { return s_Roots.IndexOf(go); }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (!s_Roots.Remove(go)) return;
            s_Roots.Insert(Mathf.Clamp(index, 0, s_Roots.Count), go);
        }

        internal static GameObject Find(string path)
        {
            // A name with no slash matches only a root object here, whereas Unity's
            // GameObject.Find also finds active objects of that name at any depth.
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (root.name != parts[0] || !root.activeInHierarchy) continue;
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that no active object carries gives null, whether or not it is a defined tag;
        /// Unity throws for a tag missing from its tag list.
        /// </summary>
        internal static GameObject FindWithTag(string tag)
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                GameObject found = FindWithTag(root, tag);
                if (found != null) return found;
            }
            return null;
        }

        private static GameObject FindWithTag(GameObject go, string tag)
        {
            if (!go.activeInHierarchy) return null;
            if (go.tag == tag) return go;
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                GameObject found = FindWithTag(child.gameObject, tag);
                if (found != null) return found;
            }
            return null;
        }

        // ---- messages ----

        internal static bool CanAwake(GameObject go) { return !go.template && s_SuspendAwake == 0; }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy || !CanAwake(go)) return;
            foreach (Component c in go.components.ToArray()) AwakeComponent(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void AwakeComponent(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is MonoBehaviour) Call(c, "Awake", new object[0]);
        }

        // Calls a method by name whatever its access, through base classes; false when there is none.
        internal static bool Call(object target, string name, object[] args)
        {
            MethodInfo method = null;
            foreach (MethodInfo m in Methods(target.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == args.Length && ps.Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok))
                {
                    method = m;
                    break;
                }
                if (ps.Length == 0 && method == null) method = m;
            }
            if (method == null) return false;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                lastException = e.InnerException;
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }

        private static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "::" + name;
            MethodInfo[] found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
                }
            }
            found = list.ToArray();
            s_Methods[key] = found;
            return found;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            s_Invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay });
        }

        // ---- destroying ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            s_PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                CallOnDestroy(go);
                Transform parent = go.transform.m_Parent;
                if (parent != null)
                {
                    parent.m_Children.Remove(go.transform);
                    go.transform.m_Parent = null;
                    parent.OnChildrenChanged();
                }
                else
                {
                    s_Roots.Remove(go);
                }
                MarkDestroyed(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            else if (obj is Component c)
            {
                if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy", new object[0]);
                c.m_GameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
            s_Invokes.RemoveAll(i => i.target.destroyed);
        }

        private static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && c is MonoBehaviour && !c.destroyed) Call(c, "OnDestroy", new object[0]);
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) CallOnDestroy(child.gameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.m_Children) MarkDestroyed(child.gameObject);
        }

        // ---- Instantiate: a deep copy of a hierarchy, references inside it pointed at the copies ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneShallow();
                copy.destroyed = false;
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            s_SuspendAwake++;
            GameObject root;
            try
            {
                root = CloneTree(source, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<object, object> pair in map.ToArray())
                {
                    if (pair.Value is Component c && !(c is Transform)) FixReferences(c, map);
                }
                if (parent != null) root.transform.SetParent(parent, worldPositionStays);
                else AddRoot(root);
            }
            finally
            {
                s_SuspendAwake--;
            }
            AwakeTree(root);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform, false);
            go.tag = src.tag;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                // Every field is copied, private and non-serialized ones too, whereas a Unity copy
                // carries over only serialized fields and leaves the rest as the constructor set
                // them.
                Component copy = (Component)c.CloneShallow();
                copy.m_GameObject = go;
                copy.awoken = false;
                copy.started = false;
                copy.destroyed = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        private static void FixReferences(Component copy, Dictionary<object, object> map)
        {
            for (Type t = copy.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    object remapped = Remap(value, map);
                    if (!ReferenceEquals(value, remapped)) f.SetValue(copy, remapped);
                }
            }
        }

        /// <summary>
        /// Apart from Objects, only events, arrays and generic lists are rebuilt; any other class
        /// instance held in a field or list, such as an EventTrigger entry, stays shared with the
        /// original, while Unity gives each serializable one its own copy.
        /// </summary>
        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object)
            {
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (value is UnityEventBase ev)
            {
                return ev.CloneRemapped(o => (Object)Remap(o, map));
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
