// Stand-in for UnityEngine.Object: the base of game objects, components and assets, with the
// destroyed-object null check and Instantiate (deep clone of a hierarchy with its internal
// references remapped), as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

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

        /// <summary>Clones the whole hierarchy under parent, keeping its local pose.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var clone = Cloner.CloneHierarchy(original, parent);
            clone.WakeIfActive();
            return clone;
        }
    }

    /// <summary>The deep copy behind Instantiate.</summary>
    internal static class Cloner
    {
        public static GameObject CloneHierarchy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CopyTree(original, map);
            // every reference into the original hierarchy now points at the clone's counterpart
            foreach (var pair in map)
            {
                var comp = pair.Value as Component;
                if (comp != null && !(comp is Transform)) Remap(comp, map);
            }
            clone.name = original.name + "(Clone)";
            // linked without activation work: the caller wakes the clone once, afterwards
            if (parent != null) clone.transform.AttachTo(parent);
            return clone;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name);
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
                    // MemberwiseClone copies every field, private and unserialized ones included,
                    // and leaves reference fields other than Lists shared with the original;
                    // Unity's Instantiate copies only serialized fields, so the others start at
                    // their initial values, and serialized class fields get copies of their own.
                    copy = (Component)c.ShallowCopy();
                    copy.PrepareClone(go);
                    go.components.Add(copy);
                    Engine.Track(copy);
                }
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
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
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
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
                // Only List<T> fields get a new list with remapped items; arrays, and Object
                // references inside struct fields, keep pointing into the original hierarchy,
                // whereas Unity remaps both when they are serialized.
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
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
