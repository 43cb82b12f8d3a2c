// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state, tags, Find, messages). Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, keep, activeFlag = true;
        readonly Transform _transform;
        string _tag = "Untagged";
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            _transform = new Transform();
            Attach(_transform);
            inScene = Engine.templateDepth == 0;
            if (inScene) Engine.objects.Add(this);
            foreach (Type t in types) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return _transform; } }
        public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
        /// <summary>
        /// CompareTag with a tag that is not defined just gives false in this stub, unlike Unity,
        /// which logs an error for a tag missing from the tag manager.
        /// </summary>
        public bool CompareTag(string t) { return _tag == t; }

        public bool activeSelf { get { return activeFlag; } internal set { activeFlag = value; } }
        public bool activeInHierarchy { get { return activeFlag && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Engine.Refresh(this);
        }
        public void SetActiveRecursively(bool value)
        {
            SetFlagTree(_transform, value);
            Engine.Refresh(this);
        }
        static void SetFlagTree(Transform t, bool v) { t.gameObject.activeFlag = v; foreach (Transform c in t.children) SetFlagTree(c, v); }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return _transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(_transform, typeof(T), false, true, l); return l.ToArray(); }
        public Component[] GetComponents(Type type) { List<Component> l = new List<Component>(); Collect(_transform, type, false, true, l); return l.ToArray(); }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type)
        {
            List<Component> l = new List<Component>();
            Collect(_transform, type, true, false, l);
            return l.Count > 0 ? l[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(_transform, typeof(T), true, includeInactive, l); return l.ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { List<Component> l = new List<Component>(); Collect(_transform, type, true, includeInactive, l); return l.ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) { Component c = t.gameObject.GetComponent(typeof(T)); if (c != null) return (T)(object)c; }
            return default(T);
        }
        static void Collect<T>(Transform t, Type type, bool deep, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components) if (!c.destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
            if (deep) foreach (Transform ch in t.children.ToArray()) Collect(ch, type, true, includeInactive, into);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Message(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            for (Transform t = _transform; t != null; t = t.parent) any |= Engine.Message(t.gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Broadcast(_transform, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        static bool Broadcast(Transform t, string m, object v)
        {
            bool any = Engine.Message(t.gameObject, m, v);
            foreach (Transform c in t.children.ToArray()) any |= Broadcast(c, m, v);
            return any;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy) continue;
                if (rooted && g._transform.parent != null) continue;
                if (parts.Length == 1) return g;
                Transform t = g._transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException. The same holds for FindGameObjectsWithTag below, which gives an
            // empty array here.
            foreach (GameObject g in Engine.objects) if (!g.destroyed && g._tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject g in Engine.objects) if (!g.destroyed && g._tag == tag && g.activeInHierarchy) l.Add(g);
            return l.ToArray();
        }
    }
}
