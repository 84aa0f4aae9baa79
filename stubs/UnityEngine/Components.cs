// Stand-in for the Unity engine's built-in components (not Unity itself): they keep the values
// that scripts set, with no physics simulation, rendering, sound or navigation behind them. Also
// WWW (a plain HTTP download), Physics (a raycast that hits nothing) and Collision (a contact).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public List<Vector3> forces = new List<Vector3>();
        public List<Vector3> torques = new List<Vector3>();
        public List<string> explosions = new List<string>();

        public void AddForce(Vector3 force) { forces.Add(force); }
        public void AddTorque(float x, float y, float z) { torques.Add(new Vector3(x, y, z)); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            explosions.Add(explosionForce + " at " + explosionPosition + " radius " + explosionRadius);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    /// <summary>What the physics engine reports of a contact; the host (the example) makes it.</summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Collision(Collider other) { collider = other; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>No physics scene: a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; renderQueue = source.renderQueue; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool instanced;

        /// <summary>The renderer's own copy of sharedMaterial, made on first use, as Unity's.</summary>
        public Material material
        {
            get
            {
                if (!instanced) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class Projector : Behaviour
    {
        public Material material;
    }

    public class ParticleSystem : Component { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public List<string> triggers = new List<string>();
        public string playing;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void Play(string stateName) { playing = stateName; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            played.Add(clip.name);
            Debug.Log("[sound] " + name + ": " + clip.name + (mute ? " (muted)" : ""));
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }

    /// <summary>
    /// A real HTTP GET that does not hold up the frames (while one is in flight, frames take real
    /// time, as on a device). Where the environment variable
    /// DOWNLOADS_ORIGIN is set, it takes the place of the origin https://downloads.example.
    /// </summary>
    public class WWW : IEnumerator
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        internal static int inFlight;
        readonly Task<string> request;
        public readonly string url;

        public WWW(string url)
        {
            string origin = Environment.GetEnvironmentVariable("DOWNLOADS_ORIGIN");
            this.url = string.IsNullOrEmpty(origin) ? url : url.Replace("https://downloads.example", origin.TrimEnd('/'));
            System.Threading.Interlocked.Increment(ref inFlight);
            request = client.GetStringAsync(this.url);
            request.ContinueWith(t => System.Threading.Interlocked.Decrement(ref inFlight));
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { return !isDone ? null : request.IsCompletedSuccessfully ? null : request.Exception?.GetBaseException().Message ?? "cancelled"; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }

        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return !isDone; }
        void IEnumerator.Reset() { }
    }
}
