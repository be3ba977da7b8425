// Stand-in for UnityEngine.Object: the base of game objects, components and assets, with the
// destroyed-object null check, Instantiate (deep clone of a hierarchy with its internal references
// remapped) and Destroy, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return (name ?? "") + " (" + GetType().FullName + ")";
        }

        // A destroyed object equals null, as in Unity.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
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

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            var o = other as Object;
            if (ReferenceEquals(o, null)) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        // ---- Instantiate ----

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, null, false);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Instantiate(original, parent, false);
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var clone = Cloner.CloneHierarchy(original, parent, instantiateInWorldSpace);
            clone.WakeIfActive();
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = Cloner.CloneHierarchy(original, null, false);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.WakeIfActive();
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clone = Cloner.CloneHierarchy(original, parent, true);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.WakeIfActive();
            return clone;
        }

        /// <summary>Instantiate of a component clones its whole game object and returns the clone's counterpart.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original is GameObject g) return (T)(Object)Instantiate(g, parent);
            var comp = original as Component;
            if (comp == null) return (T)original.ShallowCopy();
            var map = new Dictionary<Object, Object>();
            var clone = Cloner.CloneHierarchy(comp.gameObject, parent, false, map);
            clone.WakeIfActive();
            return (T)map[comp];
        }

        // ---- Destroy ----

        /// <summary>Destroys a game object (with its children) or removes a component. The object is
        /// destroyed at once (Unity waits for the end of the frame; the scripts do not rely on it).</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static void Destroy(Object obj, float t)
        {
            if (t <= 0) { Destroy(obj); return; }
            var timer = new GameObject("Destroy timer").AddComponent<DestroyTimer>();
            timer.target = obj;
            timer.Invoke("Fire", t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    internal class DestroyTimer : MonoBehaviour
    {
        public Object target;

        void Fire()
        {
            Destroy(target);
            Destroy(gameObject);
        }
    }

    /// <summary>The deep copy behind Instantiate.</summary>
    internal static class Cloner
    {
        public static GameObject CloneHierarchy(GameObject original, Transform parent, bool worldStays, Dictionary<Object, Object> map = null)
        {
            map = map ?? new Dictionary<Object, Object>();
            var clone = CopyTree(original, map);
            // every reference into the original hierarchy now points at the clone's counterpart
            foreach (var pair in map)
            {
                var comp = pair.Value as Component;
                if (comp != null && !(comp is Transform)) Remap(comp, map);
            }
            clone.name = original.name + "(Clone)";
            if (parent != null)
            {
                // linked without activation work: the caller wakes the clone once, afterwards
                var t = clone.transform;
                Vector3 wp = t.localPositionField;
                Quaternion wr = t.localRotationField;
                t.AttachTo(parent);
                if (worldStays)
                {
                    t.position = wp;
                    t.rotation = wr;
                }
            }
            return clone;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name, false);
            go.activeSelfField = original.activeSelfField;
            go.layer = original.layer;
            go.tag = original.tag;
            map[original] = go;
            foreach (var c in original.components)
            {
                Component copy;
                if (c is Transform t)
                {
                    // the clone's own transform, same type, same local pose
                    copy = go.transform;
                    if (t is RectTransform && !(copy is RectTransform)) copy = go.ReplaceTransform(new RectTransform());
                    var ct = (Transform)copy;
                    ct.localPositionField = t.localPositionField;
                    ct.localRotationField = t.localRotationField;
                    ct.localScaleField = t.localScaleField;
                }
                else
                {
                    copy = (Component)c.ShallowCopy();
                    copy.PrepareClone(go);
                    go.components.Add(copy);
                    Engine.Track(copy);
                }
                map[c] = copy;
            }
            foreach (Transform child in original.transform)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.AttachTo(go.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType || f.IsInitOnly) continue;
                    list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        static void Remap(Component comp, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(comp.GetType()))
            {
                object value = f.GetValue(comp);
                if (value == null) continue;
                var o = value as Object;
                if (o != null)
                {
                    Object counterpart;
                    if (map.TryGetValue(o, out counterpart)) f.SetValue(comp, counterpart);
                    continue;
                }
                var type = value.GetType();
                if (type.IsArray)
                {
                    var arr = (Array)((Array)value).Clone();
                    for (int i = 0; i < arr.Length; i++)
                    {
                        var item = arr.GetValue(i) as Object;
                        Object counterpart;
                        if (item != null && map.TryGetValue(item, out counterpart)) arr.SetValue(counterpart, i);
                    }
                    f.SetValue(comp, arr);
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var src = (IList)value;
                    var dst = (IList)Activator.CreateInstance(type, src.Count);
                    foreach (var item in src)
                    {
                        var io = item as Object;
                        Object counterpart;
                        if (io != null && map.TryGetValue(io, out counterpart)) dst.Add(counterpart);
                        else dst.Add(item);
                    }
                    f.SetValue(comp, dst);
                }
            }
        }
    }
}
