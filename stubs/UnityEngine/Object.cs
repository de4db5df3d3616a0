// Stand-in for the Unity engine (UnityEngine.dll): objects, game objects, components and behaviours.
// Only the members the project calls; their life cycle runs on EngineHost's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;
        string m_strName = "";

        public virtual string name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_bDestroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return this == (o as Object);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) EngineHost.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) EngineHost.DestroyNow(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.transform.root.gameObject.m_bKeepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return EngineHost.Clone(original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = EngineHost.Clone(original);
            GameObject go = clone as GameObject;
            if (go == null && clone is Component) go = ((Component)clone).gameObject;
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_listComponents = new List<Component>();
        internal bool m_bActiveSelf = true;
        internal bool m_bKeepOnLoad;
        internal bool m_bAsset;
        internal bool m_bPlaceholder;
        internal int m_iPlaceholderDepth;
        Transform m_sTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_sTransform = new Transform();
            m_sTransform.m_sGameObject = this;
            m_listComponents.Add(m_sTransform);
            EngineHost.m_listRoots.Add(this);
        }

        public Transform transform { get { return m_sTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_bActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_bDestroyed || m_bAsset || !m_bActiveSelf) return false;
                Transform p = m_sTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_bActiveSelf = value;
            if (was != activeInHierarchy) EngineHost.ActiveChanged(this, !was);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_sGameObject = this;
            m_listComponents.Add(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_listComponents)
            {
                if (!c.m_bDestroyed && type.IsInstanceOfType(c)) return c;
            }
            // On a placeholder object this stub adds and returns a new component when no live one
            // of a concrete component type is found, unlike Unity, whose GetComponent never adds a
            // component and gives null when there is none.
            if (m_bPlaceholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)) return AddComponent(type);
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return GetComponent(typeof(T)) as T;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in m_listComponents)
            {
                if (!c.m_bDestroyed && c is T) list.Add((T)c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive) where T : Component
        {
            if (m_bDestroyed || (!includeInactive && !activeInHierarchy)) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in m_sTransform.m_listChildren.ToArray()) child.gameObject.Collect(list, includeInactive);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_listComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && EngineHost.Call(mb, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            return EngineHost.Find(name);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public class Component : Object
    {
        internal GameObject m_sGameObject;

        public GameObject gameObject { get { return m_sGameObject; } }
        public Transform transform { get { return m_sGameObject.transform; } }

        public override string name
        {
            get { return m_sGameObject.name; }
            set { m_sGameObject.name = value; }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public Component GetComponent(Type type) { return m_sGameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return m_sGameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return m_sGameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return m_sGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_sGameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_sGameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                EngineHost.EnabledChanged(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;

        public void Invoke(string methodName, float time)
        {
            EngineHost.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            EngineHost.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.CancelInvoke(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            EngineHost.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this, null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> m_listChildren = new List<Transform>();
        Transform m_sParent;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_sParent; }
            // This setter only moves the transform between child lists or the root list and leaves
            // localPosition, localRotation and localScale as they were, so the object's world pose
            // changes with its new parent, unlike Unity, where assigning parent keeps the world
            // position, rotation and scale by adjusting the local values.
            set
            {
                if (m_sParent == value) return;
                if (m_sParent != null) m_sParent.m_listChildren.Remove(this);
                else EngineHost.m_listRoots.Remove(gameObject);
                m_sParent = value;
                if (value != null) value.m_listChildren.Add(this);
                else EngineHost.m_listRoots.Add(gameObject);
            }
        }

        public Transform root
        {
            get { return m_sParent == null ? this : m_sParent.root; }
        }

        public int childCount { get { return m_listChildren.Count; } }

        public Transform GetChild(int index)
        {
            return m_listChildren[index];
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.m_listChildren)
                {
                    if (c.name == part) { found = c; break; }
                }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return m_listChildren.ToArray().GetEnumerator();
        }

        public Vector3 position
        {
            get
            {
                if (m_sParent == null) return localPosition;
                return m_sParent.TransformPoint(localPosition);
            }
            set
            {
                if (m_sParent == null) localPosition = value;
                else localPosition = m_sParent.InverseTransformPoint(value);
            }
        }

        public Quaternion rotation
        {
            get { return m_sParent == null ? localRotation : m_sParent.rotation * localRotation; }
            set { localRotation = m_sParent == null ? value : Quaternion.Inverse(m_sParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return m_sParent == null ? local : m_sParent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = m_sParent == null ? p : m_sParent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }


        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
