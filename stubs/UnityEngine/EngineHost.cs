// Stand-in for the Unity engine (UnityEngine.dll): the player loop a host drives.
// A host registers scenes, loads one and runs frames, in real time (the Player) or stepped (tests).
// Scenes and art are not in the project: a loaded scene holds the host's root components, and each null
// field Unity would serialize gets a blank placeholder (DESIGN.md, "Engine stand-in").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        class InvokeItem
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        class PendingDestroy
        {
            public Object target;
            public float time;
        }

        internal static List<GameObject> m_listRoots = new List<GameObject>();
        static List<InvokeItem> m_listInvokes = new List<InvokeItem>();
        static List<Coroutine> m_listCoroutines = new List<Coroutine>();
        static List<PendingDestroy> m_listDestroy = new List<PendingDestroy>();
        static List<Component> m_listLoading;
        static Dictionary<string, List<KeyValuePair<string, Type[]>>> m_dictScenes = new Dictionary<string, List<KeyValuePair<string, Type[]>>>();
        static Dictionary<string, Type> m_dictTypes = new Dictionary<string, Type>();
        static Dictionary<string, int> m_dictArrayLengths = new Dictionary<string, int>();
        static Dictionary<string, KeyValuePair<bool, Type[]>> m_dictFieldComponents = new Dictionary<string, KeyValuePair<bool, Type[]>>();
        static Queue<Action> m_queueActions = new Queue<Action>();
        static Dictionary<string, MethodInfo> m_dictMethods = new Dictionary<string, MethodInfo>();
        static string m_strPendingLevel;
        static bool m_bQuitRequested;
        static bool m_bQuitCanceled;

        /// <summary>How deep blank placeholders nest below a scene's root components.</summary>
        public const int MaxPlaceholderDepth = 6;

        public static float Time;
        public static float DeltaTime;
        public static int FrameCount;
        public static bool HasQuit;
        public static string LoadedLevel = "";

        /// <summary>Registers a scene: one root object per component type, named after the type.</summary>
        public static void RegisterScene(string sceneName, params Type[] rootComponents)
        {
            m_dictScenes[sceneName] = new List<KeyValuePair<string, Type[]>>();
            foreach (Type t in rootComponents) RegisterSceneObject(sceneName, t.Name, t);
        }

        /// <summary>Adds a named root object with its components to a registered scene (e.g. "Main Camera").</summary>
        public static void RegisterSceneObject(string sceneName, string objectName, params Type[] components)
        {
            m_dictScenes[sceneName].Add(new KeyValuePair<string, Type[]>(objectName, components));
        }

        /// <summary>The scene table: how many placeholders an array field "Type.field" gets.</summary>
        public static void SetArrayLength(string typeDotField, int length)
        {
            m_dictArrayLengths[typeDotField] = length;
        }

        /// <summary>The scene table: the scripts a field's scene object carries ("Type.field").</summary>
        public static void SetFieldComponents(string typeDotField, params Type[] components)
        {
            m_dictFieldComponents[typeDotField] = new KeyValuePair<bool, Type[]>(false, components);
        }

        /// <summary>The scene table: a field that holds a prefab with these scripts; only its clones run.</summary>
        public static void SetFieldPrefab(string typeDotField, params Type[] components)
        {
            m_dictFieldComponents[typeDotField] = new KeyValuePair<bool, Type[]>(true, components);
        }

        /// <summary>Runs an action on the engine's thread at the start of the next frame.</summary>
        public static void Post(Action action)
        {
            lock (m_queueActions) m_queueActions.Enqueue(action);
        }

        /// <summary>Destroys every object and forgets all state: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (GameObject go in m_listRoots.ToArray()) DestroyNow(go);
            m_listRoots.Clear();
            m_listInvokes.Clear();
            m_listCoroutines.Clear();
            m_listDestroy.Clear();
            m_dictScenes.Clear();
            m_dictArrayLengths.Clear();
            m_dictFieldComponents.Clear();
            lock (m_queueActions) m_queueActions.Clear();
            m_strPendingLevel = null;
            m_bQuitRequested = false;
            HasQuit = false;
            Time = 0f;
            DeltaTime = 0f;
            FrameCount = 0;
            LoadedLevel = "";
        }

        /// <summary>Loads a registered scene at once (the first scene a player opens).</summary>
        public static void LoadScene(string sceneName)
        {
            List<KeyValuePair<string, Type[]>> roots;
            if (!m_dictScenes.TryGetValue(sceneName, out roots))
            {
                Debug.LogError("Level '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in m_listRoots.ToArray())
            {
                if (!go.m_bKeepOnLoad) DestroyNow(go);
            }
            LoadedLevel = sceneName;
            m_listLoading = new List<Component>();
            List<Component> rootComps = new List<Component>();
            foreach (KeyValuePair<string, Type[]> root in roots)
            {
                GameObject go = new GameObject(root.Key);
                foreach (Type t in root.Value) rootComps.Add(go.AddComponent(t));
            }
            foreach (Component c in rootComps) FillPlaceholders(c, 0, rootComps);
            List<Component> loaded = m_listLoading;
            m_listLoading = null;
            foreach (Component c in loaded) Awaken(c);
        }

        internal static void RequestLevel(string sceneName)
        {
            m_strPendingLevel = sceneName;
        }

        internal static void RequestQuit()
        {
            m_bQuitRequested = true;
        }

        internal static void CancelQuit()
        {
            m_bQuitCanceled = true;
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time += dt;
            DeltaTime = dt;
            FrameCount++;
            while (true)
            {
                Action a;
                lock (m_queueActions)
                {
                    if (m_queueActions.Count == 0) break;
                    a = m_queueActions.Dequeue();
                }
                a();
            }
            // Start runs for each new behaviour before any Update in the frame, as in Unity, but
            // nothing here calls FixedUpdate, which Unity runs on its fixed timestep.
            foreach (MonoBehaviour mb in AllBehaviours())
            {
                if (!mb.m_bStarted && IsRunning(mb))
                {
                    mb.m_bStarted = true;
                    Call(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in AllBehaviours())
            {
                if (mb.m_bStarted && IsRunning(mb)) Call(mb, "Update", null);
            }
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in AllBehaviours())
            {
                if (mb.m_bStarted && IsRunning(mb)) Call(mb, "LateUpdate", null);
            }
            foreach (MonoBehaviour mb in AllBehaviours())
            {
                // OnGUI gets one call per frame with no events; Unity calls it at least twice a
                // frame, for layout and repaint, and again for each input event.
                if (mb.m_bStarted && IsRunning(mb)) Call(mb, "OnGUI", null);
            }
            foreach (PendingDestroy pd in m_listDestroy.ToArray())
            {
                if (pd.time <= Time)
                {
                    m_listDestroy.Remove(pd);
                    DestroyNow(pd.target);
                }
            }
            if (m_strPendingLevel != null)
            {
                string level = m_strPendingLevel;
                m_strPendingLevel = null;
                LoadScene(level);
            }
            if (m_bQuitRequested)
            {
                m_bQuitRequested = false;
                m_bQuitCanceled = false;
                foreach (MonoBehaviour mb in AllBehaviours()) Call(mb, "OnApplicationQuit", null);
                if (!m_bQuitCanceled) HasQuit = true;
            }
        }

        /// <summary>Runs frames of dt seconds until the given time has passed on the engine's clock.</summary>
        public static void Run(float seconds, float dt)
        {
            float end = Time + seconds;
            while (Time < end && !HasQuit) Step(dt);
        }

        /// <summary>Runs frames in real time until the application quits.</summary>
        public static void RunRealtime(int framesPerSecond)
        {
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            double last = 0;
            while (!HasQuit)
            {
                Thread.Sleep(1000 / framesPerSecond);
                double now = watch.Elapsed.TotalSeconds;
                Step((float)(now - last));
                last = now;
            }
        }

        static bool IsRunning(Behaviour b)
        {
            return !b.m_bDestroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static List<MonoBehaviour> AllBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in m_listRoots.ToArray()) CollectBehaviours(go, list);
            return list;
        }

        static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.m_listComponents)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_bDestroyed) list.Add(mb);
            }
            foreach (Transform child in go.transform.m_listChildren.ToArray()) CollectBehaviours(child.gameObject, list);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (m_dictMethods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
                }
            }
            m_dictMethods[key] = m;
            return m;
        }

        /// <summary>Calls a message method by name, as Unity does; false when the behaviour has none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            try
            {
                object ret = m.Invoke(mb, args);
                IEnumerator routine = ret as IEnumerator;
                if (routine != null) StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        // ---------- components ----------

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.m_bPlaceholder) FillPlaceholders(c, c.gameObject.m_iPlaceholderDepth, null);
            else FillDefaults(c);
            if (m_listLoading != null) m_listLoading.Add(c);
            else Awaken(c);
        }

        static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_bAwoken || mb.m_bDestroyed || !mb.gameObject.activeInHierarchy) return;
            mb.m_bAwoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && !mb.m_bDestroyed) Call(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.m_listComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_bDestroyed) continue;
                if (nowActive)
                {
                    if (!mb.m_bAwoken) Awaken(mb);
                    else if (mb.enabled) Call(mb, "OnEnable", null);
                }
                else if (mb.m_bAwoken && mb.enabled)
                {
                    Call(mb, "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.m_listChildren.ToArray())
            {
                if (child.gameObject.m_bActiveSelf) ActiveChanged(child.gameObject, nowActive);
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.m_bAwoken || !mb.gameObject.activeInHierarchy) return;
            Call(mb, enabled ? "OnEnable" : "OnDisable", null);
        }

        // ---------- placeholders ----------

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) yield return f;
                }
            }
        }

        static bool IsSceneType(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        /// <summary>Serialized strings and arrays are never null in Unity.</summary>
        static void FillDefaults(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        }

        static void FillPlaceholders(Component c, int depth, List<Component> sceneRoots)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                {
                    int len;
                    m_dictArrayLengths.TryGetValue(c.GetType().Name + "." + f.Name, out len);
                    Array arr = Array.CreateInstance(ft.GetElementType(), len);
                    for (int i = 0; i < len && depth < MaxPlaceholderDepth; i++)
                    {
                        arr.SetValue(MakePlaceholder(c, f.Name + i, ft.GetElementType(), depth), i);
                    }
                    f.SetValue(c, arr);
                }
                else if (typeof(Object).IsAssignableFrom(ft))
                {
                    Component root = sceneRoots == null ? null : sceneRoots.Find(delegate(Component r) { return r.GetType() == ft; });
                    if (root != null) f.SetValue(c, root);
                    else if (depth < MaxPlaceholderDepth)
                    {
                        object placeholder = MakePlaceholder(c, f.Name, ft, depth);
                        KeyValuePair<bool, Type[]> scripts;
                        if (placeholder is GameObject && m_dictFieldComponents.TryGetValue(c.GetType().Name + "." + f.Name, out scripts))
                        {
                            ((GameObject)placeholder).m_bAsset = scripts.Key;
                            foreach (Type t in scripts.Value) ((GameObject)placeholder).AddComponent(t);
                        }
                        f.SetValue(c, placeholder);
                    }
                }
            }
            FillDefaults(c);
        }

        /// <summary>A blank child object (with the component the field wants), or a blank asset.</summary>
        static object MakePlaceholder(Component owner, string name, Type type, int depth)
        {
            if (type.IsAbstract) return null;
            if (!IsSceneType(type))
            {
                if (type.GetConstructor(Type.EmptyTypes) == null) return null;
                Object asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            GameObject go = new GameObject(name);
            go.m_bPlaceholder = true;
            go.m_iPlaceholderDepth = depth + 1;
            go.transform.parent = owner.transform;
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;
            return go.AddComponent(type);
        }

        /// <summary>A prefab placeholder carries exactly the project components its file names, one a line:
        /// "Type" on the prefab itself, "child/Type" on a child of that name.</summary>
        internal static void AddPrefabComponents(GameObject go, string lines)
        {
            List<GameObject> prefabObjects = new List<GameObject>();
            prefabObjects.Add(go);
            foreach (string raw in lines.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0) continue;
                GameObject target = go;
                int slash = line.LastIndexOf('/');
                if (slash > 0)
                {
                    Transform child = go.transform.Find(line.Substring(0, slash));
                    if (child == null)
                    {
                        target = new GameObject(line.Substring(0, slash));
                        target.m_bPlaceholder = true;
                        target.m_iPlaceholderDepth = 1;
                        target.transform.parent = go.transform;
                        prefabObjects.Add(target);
                    }
                    else target = child.gameObject;
                }
                Type type = FindType(line.Substring(slash + 1));
                if (type == null) Debug.LogError("The prefab's script " + line + " is missing");
                else target.AddComponent(type);
            }
            foreach (GameObject o in prefabObjects) o.m_bPlaceholder = false;
        }

        static Type FindType(string name)
        {
            Type found;
            if (m_dictTypes.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null) continue;
                    if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) found = t;
                }
            }
            m_dictTypes[name] = found;
            return found;
        }

        // ---------- invoke ----------

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            InvokeItem item = new InvokeItem();
            item.target = mb;
            item.method = method;
            item.time = Time + time;
            item.repeat = repeat;
            m_listInvokes.Add(item);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            m_listInvokes.RemoveAll(delegate(InvokeItem i) { return i.target == mb && (method == null || i.method == method); });
        }

        static void RunInvokes()
        {
            foreach (InvokeItem item in m_listInvokes.ToArray())
            {
                if (!m_listInvokes.Contains(item)) continue;
                if (item.target.m_bDestroyed)
                {
                    m_listInvokes.Remove(item);
                    continue;
                }
                if (item.time > Time) continue;
                if (item.repeat < 0f) m_listInvokes.Remove(item);
                else item.time += Math.Max(item.repeat, 0.0001f);
                if (!Call(item.target, item.method, null))
                {
                    Debug.LogError("Trying to Invoke method: " + item.target.GetType().Name + "." + item.method + " couldn't be called.");
                }
            }
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine(owner, routine, name);
            m_listCoroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in m_listCoroutines.ToArray())
            {
                if (co.m_sOwner == owner && (name == null || co.m_strName == name))
                {
                    co.m_bDone = true;
                    m_listCoroutines.Remove(co);
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in m_listCoroutines.ToArray())
            {
                if (co.m_bDone) continue;
                if (co.m_sOwner.m_bDestroyed || !co.m_sOwner.gameObject.activeInHierarchy)
                {
                    co.m_bDone = true;
                    m_listCoroutines.Remove(co);
                    continue;
                }
                if (co.IsWaiting()) continue;
                Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    co.m_stack.Clear();
                }
                if (!more)
                {
                    if (co.m_stack.Count > 0) co.m_stack.Pop();
                    if (co.m_stack.Count == 0)
                    {
                        co.m_bDone = true;
                        m_listCoroutines.Remove(co);
                        return;
                    }
                    continue;
                }
                object wait = top.Current;
                IEnumerator nested = wait as IEnumerator;
                if (nested != null)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_oWait = wait;
                WaitForSeconds wfs = wait as WaitForSeconds;
                if (wfs != null) co.m_fWakeTime = Time + wfs.m_fSeconds;
                co.m_iWaitFrame = FrameCount;
                return;
            }
        }

        // ---------- destroy ----------

        internal static void DestroyLater(Object obj, float t)
        {
            PendingDestroy pd = new PendingDestroy();
            pd.target = obj;
            pd.time = Time + t;
            m_listDestroy.Add(pd);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_bDestroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_listChildren.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_listComponents.ToArray())
                {
                    if (!(c is Transform)) DestroyNow(c);
                }
                go.transform.parent = null;
                m_listRoots.Remove(go);
                go.transform.m_bDestroyed = true;
                go.m_bDestroyed = true;
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) return;
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.m_bAwoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                    Call(mb, "OnDestroy", null);
                }
                comp.gameObject.m_listComponents.Remove(comp);
                if (mb != null)
                {
                    CancelInvoke(mb, null);
                    StopCoroutines(mb, null);
                }
            }
            obj.m_bDestroyed = true;
        }

        // ---------- find ----------

        internal static GameObject Find(string name)
        {
            if (name.StartsWith("/")) name = name.Substring(1);
            string[] parts = name.Split(new char[] { '/' }, 2);
            foreach (GameObject root in m_listRoots.ToArray())
            {
                GameObject found = null;
                if (parts.Length == 2)
                {
                    if (root.name == parts[0] && root.activeInHierarchy)
                    {
                        Transform t = root.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) found = t.gameObject;
                    }
                }
                else
                {
                    found = FindByName(root, name);
                }
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindByName(GameObject go, string name)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.m_listChildren)
            {
                GameObject found = FindByName(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Every game object, active or not, in hierarchy order.</summary>
        public static List<GameObject> AllObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in m_listRoots.ToArray()) CollectObjects(root, list);
            return list;
        }

        static void CollectObjects(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.m_listChildren) CollectObjects(child.gameObject, list);
        }

        // ---------- instantiate ----------

        internal static Object Clone(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, null, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = go != null ? go : comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> added = new List<Component>();
            GameObject clone = CloneHierarchy(source, map, added);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, false);
            }
            foreach (Component c in added) Awaken(c);
            return go != null ? (Object)clone : map[comp];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map, List<Component> added)
        {
            GameObject clone = new GameObject(source.name);
            clone.m_bActiveSelf = source.m_bActiveSelf;
            clone.m_bPlaceholder = source.m_bPlaceholder;
            clone.m_iPlaceholderDepth = source.m_iPlaceholderDepth;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.m_listComponents)
            {
                if (c is Transform || c.m_bDestroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_sGameObject = clone;
                clone.m_listComponents.Add(cc);
                map[c] = cc;
                added.Add(cc);
            }
            foreach (Transform child in source.transform.m_listChildren)
            {
                CloneHierarchy(child.gameObject, map, added).transform.parent = clone.transform;
            }
            return clone;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool all)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                // Engine and plug-in types have every field copied, serialized or not, so a cloned
                // stub or plug-in component keeps the original's private state; Unity's
                // Instantiate copies only serialized fields of plug-in scripts.
                bool standIn = t.Assembly == engine || t.Assembly.GetName().Name == "Assembly-CSharp-firstpass";
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(all || standIn || IsSerialized(f))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (map == null) return value;
            Object o = value as Object;
            Object mapped;
            if (o != null && map.TryGetValue(o, out mapped)) return mapped;
            Array arr = value as Array;
            // Only Object references and arrays of reference types are rebuilt; a List or a
            // value-type array comes back as the same instance, so clone and original share it,
            // whereas Unity's Instantiate gives the clone its own copy of each serialized
            // collection.
            if (arr != null && !arr.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;

        public WaitForSeconds(float seconds)
        {
            m_fSeconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_sOwner;
        internal string m_strName;
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_oWait;
        internal float m_fWakeTime;
        internal int m_iWaitFrame;
        internal bool m_bDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            m_sOwner = owner;
            m_strName = name;
            m_stack.Push(routine);
        }

        internal bool IsWaiting()
        {
            if (m_iWaitFrame == EngineHost.FrameCount) return true;
            if (m_oWait is WaitForSeconds) return EngineHost.Time < m_fWakeTime;
            Coroutine inner = m_oWait as Coroutine;
            if (inner != null) return !inner.m_bDone;
            AsyncOperation op = m_oWait as AsyncOperation;
            if (op != null) return !op.isDone;
            return false;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get { return true; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }
    }
}
