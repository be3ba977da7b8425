// Stand-in for the smaller parts of Unity the scripts call: Debug, Application, Time, Camera,
// Physics2D with BoxCollider2D, LayerMask, SpriteRenderer, Sprite, Rigidbody2D, TextAsset,
// AudioSource, the inspector attributes and the enums they compare with.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Log lines go to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log("", message);
        }

        internal static void LogError(object message)
        {
            Engine.Log("Error", message);
        }

        // Drawing in the editor's scene view: nothing to draw here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public static class Time
    {
        /// <summary>Fixed 1/60 s.</summary>
        public static float deltaTime
        {
            get { return Engine.DeltaTime; }
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Czech = 7,
        Dutch = 9,
        English = 10,
        French = 14,
        German = 15,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Portuguese = 28,
        Russian = 30,
        Spanish = 34,
        Thai = 36,
        Turkish = 37,
        Vietnamese = 39,
        ChineseTraditional = 41,
    }

    /// <summary>The phone the game runs on. Tests may set internetReachability, platform and
    /// systemLanguage; OpenURL stands for the phone's browser.</summary>
    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        /// <summary>Stand-in record: every address OpenURL was given, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>Stand-in record: Quit was called.</summary>
        public static bool HasQuit;

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            HasQuit = true;
        }

        internal static void ResetStandIn()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            platform = RuntimePlatform.Android;
            systemLanguage = SystemLanguage.English;
            OpenedURLs.Clear();
            HasQuit = false;
        }
    }

    /// <summary>An orthographic camera looking along +z; a screen point is the same world point.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>The first camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.TrackedOf<Camera>())
                    if (c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    /// <summary>Layers by name, as the project's settings name them: "Information" is layer 8 (the
    /// scripts name no other).</summary>
    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return layerName == "Information" ? 8 : -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public class Collider2D : Component
    {
    }

    /// <summary>An axis-aligned box of size around transform.position (rotation and scale of the
    /// transform are not applied).</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point)
        {
            Vector2 c = transform.position;
            return point.x >= c.x - size.x / 2 && point.x <= c.x + size.x / 2 && point.y >= c.y - size.y / 2 && point.y <= c.y + size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The scripts cast along the camera's view (z), which has no direction in the plane:
        /// the hit is the first active box collider whose layer is in the mask and whose box holds
        /// origin; no hit: collider is null.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            foreach (var box in Engine.TrackedOf<BoxCollider2D>())
            {
                if (!box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                if (box.Holds(origin))
                {
                    hit.collider = box;
                    break;
                }
            }
            return hit;
        }
    }

    public enum ForceMode2D
    {
        Impulse = 1
    }

    /// <summary>A 2D body of mass 1: an impulse changes its velocity. Nothing moves the body, as nothing
    /// the game shows or checks depends on where it goes.</summary>
    public class Rigidbody2D : Component
    {
        internal Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }
    }

    /// <summary>A picture; art is not loaded, so a sprite is only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Sound is not played; the source keeps its settings (clip, mute, loop).</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;

        public void Play()
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class SerializeField : Attribute
    {
    }
}
