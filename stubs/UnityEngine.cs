// Stand-in for the Unity engine's object model (UnityEngine): objects, components, behaviours with
// coroutines and Invoke, the transform hierarchy, plain box physics, sound and materials. Only the
// members the game's scripts, the example and the tests call; Host (Host.cs) runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        /// <summary>A null or destroyed Object is false, as in Unity.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive)
                return aLive == bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Clones the object (a component's whole GameObject) with its children and components.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Host.CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            Host.Remap(map);
            Host.WakeTree(clone);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            // Objects that are neither GameObjects nor components are left as they are here,
            // unlike Unity, which destroys them too.
            if (obj is GameObject go)
                Host.DestroyObject(go);
            else if (obj is Component c && c)
            {
                // The component is removed at once and gets no OnDestroy; Unity removes it at the
                // end of the frame and sends OnDestroy.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool template;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here carries a RectTransform, so GetComponent<RectTransform>()
            // never gives null; in Unity a plain GameObject has a Transform and that call gives
            // null.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Host.Register(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void SetActiveQuietly(bool value) { active = value; }

        public void SetActive(bool value)
        {
            // Neither OnEnable nor OnDisable is sent, here or when a Behaviour's enabled changes;
            // Unity sends both.
            active = value;
            if (value)
                Host.WakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy)
                Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, includeInactive, found);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal bool awoken, started;

        /// <summary>Forgets the engine's state that a shallow copy took from the original.</summary>
        internal virtual void ResetForClone(GameObject owner)
        {
            gameObject = owner;
            awoken = started = destroyed = false;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var method = Host.FindMethod(GetType(), methodName);
            return Host.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { Host.StopCoroutines(c => c.owner == this && c.methodName == methodName); }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(c => c == routine); }

        /// <summary>Calls the method after that much scaled time; a missing method logs an error, as in Unity.</summary>
        public void Invoke(string methodName, float time)
        {
            if (Host.FindMethod(GetType(), methodName) == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else
                Host.AddInvoke(this, methodName, time);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's position plus the local position, ignoring the
            // parent's rotation and scale, which Unity applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            // Rotations combine by adding Euler angles; Unity multiplies quaternions, which can
            // give a different result once more than one axis turns.
            get { return parent == null ? localRotation : Quaternion.Euler(parent.rotation.eulerAngles + localRotation.eulerAngles); }
            set { localRotation = parent == null ? value : Quaternion.Euler(value.eulerAngles - parent.rotation.eulerAngles); }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRotation;
            }
            if (gameObject.activeInHierarchy)
                Host.WakeTree(gameObject);
        }
    }

    public class RectTransform : Transform { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: it tells the host what would sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying turns true even with no clip and stays true until Stop; in Unity it stays
            // false without a clip and turns false when a non-looping clip ends.
            isPlaying = true;
            if (!mute)
                Host.Log("sound: " + (clip ? clip.name : name) + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying)
                Host.Log("sound stops: " + (clip ? clip.name : name));
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (!mute)
                Host.Log("sound: " + oneShot.name);
        }
    }

    public class AudioListener : Behaviour { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
    }
}
