// Stand-in for UnityEngine.GameObject: a named object holding components (always a Transform
// first), active or not, with Unity's activation rules: Awake runs once when a component's object
// is first active in the hierarchy, and deactivation stops the coroutines of its behaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;

        public int layer;
        public string tag = "Untagged";

        /// <summary>A root object with its Transform only, registered with the Engine.</summary>
        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.gameObjectField = this;
            components.Add(t);
            Engine.Objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfField) return false;
                var p = transform.parentField;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now) Activation.Wake(this);
            else if (was && !now) Activation.Sleep(this);
        }

        internal void WakeIfActive()
        {
            if (activeInHierarchy) Activation.Wake(this);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: not a component type: " + type);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectField = this;
            components.Add(c);
            Engine.Track(c);
            var mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy) Activation.WakeOne(mb);
            return c;
        }

        /// <summary>Puts a RectTransform in place of the Transform: same parent, children and pose.</summary>
        internal Transform ReplaceTransform(Transform replacement)
        {
            var old = transform;
            replacement.gameObjectField = this;
            replacement.localPositionField = old.localPositionField;
            replacement.localRotationField = old.localRotationField;
            replacement.localScaleField = old.localScaleField;
            replacement.parentField = old.parentField;
            if (old.parentField != null)
            {
                int i = old.parentField.children.IndexOf(old);
                old.parentField.children[i] = replacement;
            }
            foreach (var child in old.children)
            {
                child.parentField = replacement;
                replacement.children.Add(child);
            }
            old.children.Clear();
            old.parentField = null;
            old.destroyed = true;
            components[0] = replacement;
            return replacement;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Self, then the parents; objects inactive in the hierarchy are passed over.</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentField)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>Self, then the children depth first; objects inactive in the hierarchy are passed over unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            var c = GetComponent<T>();
            if (c != null) return c;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components)
                if (c is T t) list.Add(t);
            foreach (var child in transform.children)
                child.gameObject.CollectInChildren(list, includeInactive);
        }

        // Engine.Reset: the object belongs to a scene that is gone.
        internal void Forget()
        {
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
        }
    }

    /// <summary>Awake on activation, stopped coroutines on deactivation.</summary>
    internal static class Activation
    {
        /// <summary>The object has just become active in the hierarchy: its behaviours and those of its
        /// active children, depth first in hierarchy order, get Awake (first time).</summary>
        public static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null) WakeOne(mb);
                if (!go.activeInHierarchy) return; // an Awake deactivated it
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfField) Wake(child.gameObject);
        }

        public static void WakeOne(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Engine.PendingStart.Add(mb);
            Messages.Call(mb, "Awake");
        }

        /// <summary>The object has just become inactive in the hierarchy.</summary>
        public static void Sleep(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null) Engine.StopCoroutinesOf(mb);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfField) Sleep(child.gameObject);
        }
    }
}
