// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a part of a game object, with the
// lookups the scripts call through it (GetComponent and friends, transform, gameObject, name).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject
        {
            get { return gameObjectField; }
        }

        public Transform transform
        {
            get { return gameObjectField.transform; }
        }

        public override string name
        {
            get { return gameObjectField != null ? gameObjectField.name : base.name; }
            set { if (gameObjectField != null) gameObjectField.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return gameObjectField.tag; }
            set { gameObjectField.tag = value; }
        }

        public bool CompareTag(string t)
        {
            return gameObjectField.CompareTag(t);
        }

        public T GetComponent<T>()
        {
            return gameObjectField.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObjectField.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return gameObjectField.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return gameObjectField.GetComponents<T>();
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return gameObjectField.GetComponentInParent<T>(includeInactive);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return gameObjectField.GetComponentsInParent<T>(includeInactive);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObjectField.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectField.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            gameObjectField.GetComponentsInChildren<T>(includeInactive, result);
        }

        // Instantiate: the shallow copy now belongs to the clone's game object and starts unwoken.
        internal virtual void PrepareClone(GameObject owner)
        {
            gameObjectField = owner;
            destroyed = false;
        }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;

        /// <summary>Enabling or disabling an awake behaviour on an active object sends OnEnable / OnDisable.
        /// Coroutines keep running (as in Unity).</summary>
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                var mb = this as MonoBehaviour;
                if (mb == null || !mb.awoken || gameObjectField == null || !gameObjectField.activeInHierarchy) return;
                Messages.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledField && gameObjectField != null && gameObjectField.activeInHierarchy; }
        }
    }
}
