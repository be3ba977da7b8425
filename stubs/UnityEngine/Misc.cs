// Stand-in for the smaller parts of Unity the scripts call: Debug, Application, Time, Camera,
// Physics2D with BoxCollider2D, LayerMask, SpriteRenderer, Sprite, Rigidbody2D, TextAsset,
// AudioSource, the inspector attributes and the enums they compare with.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    /// <summary>Log lines go to standard error and to Engine.Logs.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log("", message);
        }

        public static void Log(object message, Object context)
        {
            Engine.Log("", message);
        }

        public static void LogWarning(object message)
        {
            Engine.Log("Warning", message);
        }

        public static void LogWarning(object message, Object context)
        {
            Engine.Log("Warning", message);
        }

        public static void LogError(object message)
        {
            Engine.Log("Error", message);
        }

        public static void LogError(object message, Object context)
        {
            Engine.Log("Error", message);
        }

        public static void LogException(Exception exception)
        {
            Engine.LogException(exception);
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

        /// <summary>Simulated seconds since Engine.Reset.</summary>
        public static float time
        {
            get { return Engine.Now; }
        }

        public static int frameCount
        {
            get { return Engine.FrameCount; }
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
        Hungarian = 18,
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
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.TrackedOf<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy) return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), transform.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

    }

    /// <summary>Layers by name: the engine's built-in ones and the project's "Information" layer (8).</summary>
    public struct LayerMask
    {
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Information";
        }

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++)
                if (names[i] != null && names[i] == layerName) return i;
            return -1;
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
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

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal virtual bool Intersect(Vector2 origin, Vector2 direction, float distance, out float hitDistance)
        {
            hitDistance = 0;
            return false;
        }
    }

    /// <summary>An axis-aligned box of size around transform.position + offset (rotation and scale
    /// of the transform are not applied).</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override bool Intersect(Vector2 origin, Vector2 direction, float distance, out float hitDistance)
        {
            Vector2 c = (Vector2)transform.position + offset;
            float minX = c.x - size.x / 2, maxX = c.x + size.x / 2;
            float minY = c.y - size.y / 2, maxY = c.y + size.y / 2;
            hitDistance = 0;
            if (origin.x >= minX && origin.x <= maxX && origin.y >= minY && origin.y <= maxY) return true;
            // slab test along the ray
            double tMin = 0, tMax = distance;
            if (!Slab(origin.x, direction.x, minX, maxX, ref tMin, ref tMax)) return false;
            if (!Slab(origin.y, direction.y, minY, maxY, ref tMin, ref tMax)) return false;
            hitDistance = (float)tMin;
            return true;
        }

        static bool Slab(float o, float d, float min, float max, ref double tMin, ref double tMax)
        {
            if (d == 0) return o >= min && o <= max;
            double t1 = (min - o) / (double)d, t2 = (max - o) / (double)d;
            if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
            tMin = Math.Max(tMin, t1);
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>The nearest enabled, active collider whose layer is in the mask and whose box holds
        /// the origin or is crossed by the ray within distance; no hit: collider is null.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var best = new RaycastHit2D();
            float bestDistance = float.PositiveInfinity;
            Vector2 dir = direction.normalized;
            foreach (var col in Engine.TrackedOf<Collider2D>())
            {
                if (!col.enabled || !col.gameObject.activeInHierarchy) continue;
                if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
                float d;
                if (col.Intersect(origin, dir, distance, out d) && d < bestDistance)
                {
                    bestDistance = d;
                    best.collider = col;
                    best.distance = d;
                    best.point = origin + dir * d;
                }
            }
            return best;
        }
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    /// <summary>A 2D body: forces change its velocity; each frame gravity is added and the object moves.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;

        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            float m = mass > 0 ? mass : 1f;
            if (mode == ForceMode2D.Impulse) velocity += force / m;
            else velocity += force / m * Engine.DeltaTime;
        }

        internal static void StepAll(float dt)
        {
            foreach (var body in Engine.TrackedOf<Rigidbody2D>())
            {
                if (body.isKinematic || !body.gameObject.activeInHierarchy) continue;
                body.velocity += Physics2D.gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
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

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }

        public override string ToString()
        {
            return content;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Sound is not played; the source keeps its state (clip, mute, playing).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public float volume = 1f;
        bool playing;

        public bool isPlaying
        {
            get { return playing && enabled && gameObject.activeInHierarchy; }
        }

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
        }

    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
