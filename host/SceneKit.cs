using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene that Unity's scene file would hold, built in code. This part holds the entry and
    /// the small helpers the other parts (SceneUI.cs, SceneMap.cs, ...) share.
    /// </summary>
    public static partial class Scene
    {
        /// <summary>The names a person or a test uses: managers by class name, buttons, presets.</summary>
        public static Dictionary<string, object> Names = new Dictionary<string, object>();

        /// <summary>The scene's root; built inactive, wired, then activated so Awake sees its fields.</summary>
        static GameObject Root;

        /// <summary>A new scene (Engine.Reset seeds Random): every part wired, the blanks filled, then woken.</summary>
        public static void Build(int seed = 0)
        {
            Engine.Reset(seed);
            Names = new Dictionary<string, object>();
            Root = new GameObject("Scene");
            Root.SetActive(false);

            BuildManagers();
            BuildUI();
            BuildMap();
            BuildPools();
            BuildPanels();
            BuildMarket();

            FillBlanks(Root);
            Root.SetActive(true);
        }

        /// <summary>A new object under parent (under the root when none is given).</summary>
        static GameObject Obj(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent != null ? parent : Root.transform, false);
            return go;
        }

        /// <summary>A new object with one component of type T.</summary>
        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        /// <summary>Gives a name to an object a person or a test reaches.</summary>
        static T Name<T>(string name, T value)
        {
            Names[name] = value;
            return value;
        }

        /// <summary>
        /// Gives each empty text field "", as Unity does, and each empty field of a Unity type (GameObject, Transform, Text, Image, Button, ...)
        /// a blank object of its own, as a child of the field's owner: art and plain UI are
        /// placeholders. Fields of the game's own types and lists are wired by the scene's parts, and
        /// so are sliders: a button reads a missing slider as "no slider here".
        /// </summary>
        static void FillBlanks(GameObject root)
        {
            foreach (Component owner in root.GetComponentsInChildren<Component>(true))
            {
                if (!(owner is MonoBehaviour) || owner.GetType().Assembly == typeof(GameObject).Assembly) continue;
                for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                        if (field.GetValue(owner) != null) continue;
                        Type ft = field.FieldType;
                        if (ft == typeof(string))
                        {
                            // Unity gives an unset text field "", and the scripts compare with "".
                            field.SetValue(owner, "");
                            continue;
                        }
                        if (ft.Assembly != typeof(GameObject).Assembly || ft == typeof(UnityEngine.UI.Slider)) continue;
                        if (ft == typeof(GameObject))
                        {
                            field.SetValue(owner, Obj(field.Name, owner.transform));
                        }
                        else if (ft == typeof(Transform))
                        {
                            field.SetValue(owner, Obj(field.Name, owner.transform).transform);
                        }
                        else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                        {
                            field.SetValue(owner, Obj(field.Name, owner.transform).AddComponent(ft));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// What a button's click calls, as Unity's scene wires Button.onClick: a method of a component
    /// (the button's own ButtonEvent or IAP_Purchase, or the trigger of a side panel), with the
    /// argument the scene gives it. A command presses a button only through this.
    /// </summary>
    public class Click : MonoBehaviour
    {
        public Component Target;
        public string Method;
        public string Argument;
    }
}
