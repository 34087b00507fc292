// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): a plain host that lets the game's scripts run under dotnet, with
// Unity's life cycle and messaging rules. No rendering, physics simulation or asset loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Host.Destroy(obj, t); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject go ? go.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched here, so FindObjectsOfType<GameObject>() gives an empty
            // array and FindObjectOfType<GameObject>() gives null, unlike Unity, which returns the
            // active GameObjects.
            return Host.components.Where(c => c && c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }

        internal object ShallowCopy() { return MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = (Transform)Attach(new Transform());
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy) Host.ActivationChanged(this, !was);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Host.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            Component c = Attach((Component)Activator.CreateInstance(type));
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.SelfAndDescendants().Where(t => t == transform || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Host.Send(new[] { this }, methodName, value, options);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            var chain = new List<GameObject>();
            for (Transform t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
            Host.Send(chain, methodName, value, options);
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            Host.Send(transform.SelfAndDescendants().Select(t => t.gameObject), methodName, value, options);
        }

        public static GameObject Find(string name)
        {
            // Only a whole name is matched, so a path such as "Parent/Child", which Unity's
            // GameObject.Find follows through the hierarchy, finds nothing here unless one object
            // carries that exact name.
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessageUpwards(string methodName) { gameObject.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { gameObject.SendMessageUpwards(methodName, options); }
        public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy && !destroyed)
                    Host.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Host.routines.Remove(routine.routine); }
        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Time.time + time }); }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only calls new, whereas Unity's CreateInstance also sends the new instance its
        /// Awake and OnEnable messages.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public sealed class Coroutine { internal Host.Routine routine; }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
