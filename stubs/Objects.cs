// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the game's scripts call. The lifecycle messages are sent
// by StandIn, the stand-in's own host side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in the engine.
        static bool Dead(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies the object with its children and components; fields of the copy that pointed into
        /// the original point to the matching copies. The copy is live and runs.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            object Remap(object value) { return value != null && map.TryGetValue(value, out object found) ? found : value; }
            foreach (Behaviour made in map.Values.OfType<Behaviour>())
            {
                for (Type type = made.GetType(); type != typeof(Behaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(made);
                        if (value is Object[] array)
                        {
                            var remapped = (Object[])array.Clone();
                            for (int i = 0; i < remapped.Length; i++) remapped[i] = (Object)Remap(remapped[i]);
                            field.SetValue(made, remapped);
                        }
                        else if (value is Object)
                            field.SetValue(made, Remap(value));
                    }
                }
            }
            if (copy.activeSelf) StandIn.Activate(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                // MemberwiseClone copies every field, private ones included, shallowly, so a List
                // field is shared with the original; Unity copies only serialized fields and gives
                // the copy its own lists.
                var made = (Component)component.MemberwiseClone();
                made.gameObject = copy;
                copy.components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here; destroying a component does nothing,
            // whereas Unity removes the component from its object.
            if (obj is GameObject go) StandIn.Kill(go);
        }

        /// <summary>The first component of type T on an active, live object of the scene, else null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in StandIn.objects)
                if (go.live && go.activeInHierarchy)
                    foreach (Component component in go.components)
                        if (component is T found) return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            StandIn.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal bool live
        {
            get
            {
                Transform root = transform;
                while (root.parent != null) root = root.parent;
                return !destroyed && !root.gameObject.prefab;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!live) return;
            if (!was && activeInHierarchy) StandIn.Activate(this);
            else if (was && !activeInHierarchy) StandIn.Deactivate(this);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default(T);
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>Looks on this object, then on its active children.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null && child.gameObject.activeInHierarchy) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; }

        public Vector3 position
        {
            // Only positions are added up; unlike Unity, the parent's rotation and scale have no
            // effect on a child's world position.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void Rotate(Vector3 eulers)
        {
            // The angles are added component by component, where Unity composes the rotations; the
            // two agree only for turns about a single axis.
            rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, running;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (value && !running && awoken && gameObject.activeInHierarchy) { running = true; StandIn.Send(this, "OnEnable"); }
                else if (!value && running) { running = false; StandIn.Send(this, "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StandIn.invokes.Add(new StandIn.Call { target = this, method = methodName, time = time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            StandIn.invokes.RemoveAll(call => call.target == this && call.method == methodName);
        }

        /// <summary>
        /// The first step runs at once, as in Unity, but nothing is returned, whereas Unity returns
        /// a Coroutine that StopCoroutine or a yield can use.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new StandIn.Routine { owner = this, body = routine };
            if (running.Step()) StandIn.routines.Add(running);
        }

        public void StopAllCoroutines() { StandIn.routines.RemoveAll(routine => routine.owner == this); }

        public static void print(object message) { Debug.Log(message); }
    }
}
