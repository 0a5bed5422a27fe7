// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour. Objects live in one scene kept by UnityStandIn; a destroyed object
// compares equal to null and is false as a bool, and asking it for a component throws
// MissingReferenceException, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>Thrown, as Unity does, when a destroyed object is still used.</summary>
    public class MissingReferenceException : Exception
    {
        internal MissingReferenceException(Object obj)
            : base("The object of type '" + obj.GetType().Name + "' has been destroyed but you are still trying to access it.") { }
    }

    public class Object
    {
        static int sNextId = 1;
        readonly int mId = sNextId++;
        string mName = string.Empty;
        internal bool mDestroyed;

        public virtual string name { get { return mName; } set { mName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
        public override int GetHashCode() { return mId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>Destroys the object at the end of the frame, or t seconds from now.</summary>
        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) UnityStandIn.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The flag goes on the object's root, so a child keeps its whole hierarchy here.
            // Unity's DontDestroyOnLoad only works for root objects, or components on them, and
            // logs a warning otherwise.
            if (go != null) go.transform.root.gameObject.mKeepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An object that is neither a GameObject nor a Component comes back as the same
            // instance here, whereas Unity's Instantiate makes a new copy of any Object, assets
            // such as textures included.
            if (source == null) return original;
            GameObject clone = GameObject.Clone(source, null);
            if (original is Component) return clone.GetComponent(original.GetType());
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in UnityStandIn.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T) found.Add(go as T);
                foreach (Component c in go.mComponents)
                    if (c is T && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add(c as T);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mKeepOnLoad;
        readonly Transform mTransform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            UnityStandIn.sRoots.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any value is stored here, whereas Unity's layer setter rejects values outside 0..31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted, whereas Unity's tag setter throws for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool before = activeInHierarchy;
            mActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after) UnityStandIn.ActiveChanged(this, after);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            UnityStandIn.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            if (mDestroyed) throw new MissingReferenceException(this);
            foreach (Component c in mComponents) if (c is T && !c.mDestroyed) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            if (mDestroyed) throw new MissingReferenceException(this);
            foreach (Component c in mComponents) if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
            return null;
        }
        /// <summary>
        /// Unlike GetComponent above, and unlike Unity, this does not throw
        /// MissingReferenceException when the GameObject has been destroyed.
        /// </summary>
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents) if (c is T && !c.mDestroyed) list.Add((T)(object)c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.mChildren.ToArray()) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            // Inactive objects on the way up are searched too, whereas Unity's
            // GetComponentInParent<T>() returns only components on active GameObjects.
            for (Transform t = mTransform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>Finds an active object by name, or by a path such as "UI Root/Panel".</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in UnityStandIn.AllGameObjects())
            {
                if (!go.activeInHierarchy || go.name != first) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                if (slash < 0) return go;
                Transform t = go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in mComponents.ToArray())
                if (c is MonoBehaviour && !c.mDestroyed)
                    received |= UnityStandIn.CallMessage((MonoBehaviour)c, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject clone = CloneTree(source, parent, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                {
                    // Every instance field declared outside UnityEngine is copied across by plain
                    // assignment, private and unserialized fields included, with references to
                    // objects in the cloned tree redirected to their copies. A clone therefore
                    // shares list and array instances with its source. Unity's Instantiate copies
                    // only serialized fields and gives the clone its own serialized lists and
                    // arrays.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.DeclaringType.Assembly == typeof(Object).Assembly && f.DeclaringType.Namespace == "UnityEngine") continue;
                        object v = f.GetValue(pair.Key);
                        Object mapped;
                        if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
                        f.SetValue(pair.Value, v);
                    }
                }
            }
            clone.name = source.name + "(Clone)";
            if (clone.activeInHierarchy) UnityStandIn.ActiveChanged(clone, true);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.mActiveSelf = source.mActiveSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            go.transform.SetParentRaw(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.mGameObject = go;
                if (c is Behaviour) ((Behaviour)copy).mEnabled = ((Behaviour)c).mEnabled;
                go.mComponents.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.mChildren) CloneTree(child.gameObject, go.transform, map);
            return go;
        }
    }

    sealed class ReferenceComparer : IEqualityComparer<Object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();
        public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
        public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }
        public override string name { get { return mGameObject == null ? base.name : mGameObject.name; } set { if (mGameObject != null) mGameObject.name = value; } }
        public string tag { get { return mGameObject.tag; } }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { mGameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, null, options); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> mChildren = new List<Transform>();
        Transform mParent;
        Vector3 mLocalPosition;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalEuler;
        Vector3 mLocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }
        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                Quaternion parentRot = p == null ? Quaternion.identity : p.rotation;
                Vector3 parentScale = p == null ? Vector3.one : p.lossyScale;
                localRotation = Quaternion.Inverse(parentRot) * rot;
                localScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
                position = pos;
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive) UnityStandIn.ActiveChanged(gameObject, isActive);
        }
        static float Div(float a, float b) { return Math.Abs(b) < 1e-12f ? a : a / b; }

        internal void SetParentRaw(Transform p)
        {
            if (mParent != null) mParent.mChildren.Remove(this);
            else UnityStandIn.sRoots.Remove(gameObject);
            mParent = p;
            if (p != null) p.mChildren.Add(this);
            else if (!gameObject.mDestroyed) UnityStandIn.sRoots.Add(gameObject);
        }

        /// <summary>Finds a descendant by a relative path such as "Panel/Button", inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.mChildren) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.mParent) if (t == p) return true; return false; }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; mLocalEuler = value.eulerAngles; }
        }
        public Vector3 localEulerAngles
        {
            get { return mLocalEuler; }
            set { mLocalRotation = Quaternion.Euler(value); mLocalEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }
        static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(mLocalPosition, mLocalRotation, mLocalScale);
                return mParent == null ? local : mParent.localToWorldMatrix * local;
            }
        }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.localToWorldMatrix.MultiplyPoint(mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : mParent.worldToLocalMatrix.MultiplyPoint(value); }
        }
        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return mParent == null ? mLocalEuler : rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint(p); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                UnityStandIn.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return mEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour mOwner;
        internal object mWaitingOn;
        internal float mResumeAt;
        internal bool mDone;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { mOwner = owner; mStack.Push(routine); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();

        public void Invoke(string methodName, float time) { UnityStandIn.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { UnityStandIn.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { UnityStandIn.CancelInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return UnityStandIn.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            mCoroutines.Add(co);
            UnityStandIn.StepCoroutine(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = UnityStandIn.FindMessage(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopAllCoroutines() { foreach (Coroutine c in mCoroutines) c.mDone = true; mCoroutines.Clear(); }

    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

}
