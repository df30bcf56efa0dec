// Stand-in for Unity's value types and static services: vectors, time, logging, random numbers, the
// application, input from the host, and the 2D raycast that hits what the host says the pointer is on.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    // The clock that the host advances frame by frame.
    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log " + message); }
        public static void LogError(object message) { Engine.Print("error " + message); }
        public static void LogException(Exception exception) { Engine.Print("error " + exception.GetType().Name + ": " + exception.Message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// The result is always below max, where Unity's float Range can return max itself.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static bool quitting;
        public static int targetFrameRate = -1;

        // PERSISTENT_DATA_PATH, or save/ in the working folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // No network without WWW_PROXY.
        public static NetworkReachability internetReachability
        {
            get { return string.IsNullOrEmpty(WWW.Proxy) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url) { Engine.Print("open " + url); }

        public static void Quit()
        {
            Engine.Print("quit");
            quitting = true;
        }
    }

    public static class QualitySettings { public static int vSyncCount = 1; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout = -2; }
    public enum KeyCode { Escape = 27 }

    // Input from the host: what the pointer went down and up on this frame, or the Escape key.
    public static class Input
    {
        internal static GameObject target;
        internal static bool down, up, escape;
        public static Vector3 mousePosition { get { return target == null ? Vector3.zero : target.transform.position; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
        internal static void Clear() { down = up = escape = false; }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Always one fixed camera, never null; Unity gives the first enabled camera tagged
        /// MainCamera, or null.
        /// </summary>
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// Hands back its argument unchanged, where Unity maps screen pixels to world space through
        /// the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        // Hits the collider of what the pointer is on, or nothing for open ground.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // Origin, direction, distance and layer mask play no part here; Unity casts the ray
            // with all four.
            Collider2D collider = Input.target != null && Input.target.activeInHierarchy ? Input.target.GetComponent<Collider2D>() : null;
            return new RaycastHit2D { collider = collider };
        }
    }
}
