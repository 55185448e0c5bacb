// Stand-in for the Unity engine: audio, animation, particles, rendering, meshes and navigation,
// holding the state the scripts set so the host and tests can read it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        /// <summary>Plays each time the source is enabled (off by default here, unlike the engine).</summary>
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in only: the clip PlayOneShot played last.</summary>
        public AudioClip lastOneShot;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; isPlaying = true; }
        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() { Stop(); }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public float speed = 1;
        public void SetBool(string name, bool value) { flags[name] = value; }
        public bool GetBool(string name) { bool v; return flags.TryGetValue(name, out v) && v; }
        public void SetTrigger(string name) { flags[name] = true; }
        /// <summary>Stand-in only: the flags that are set, for the host's show.</summary>
        public IEnumerable<string> setFlags { get { return flags.Where(f => f.Value).Select(f => f.Key); } }
    }

    public class AnimationClip : Object { public float length; }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool Play() { return true; }
        public void Stop() { }
    }

    public class ParticleSystem : Component { public bool enableEmission; }

    public class ParticleAnimator : Component { public float sizeGrow; }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material { public Texture mainTexture; }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        /// <summary>Joins the meshes, each vertex moved by its instance's matrix.</summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            var v = new List<Vector3>();
            var t = new List<int>();
            foreach (CombineInstance c in combine.Where(c => c.mesh != null))
            {
                t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
                v.AddRange(c.mesh.vertices.Select(p => c.transform.MultiplyPoint3x4(p)));
            }
            vertices = v.ToArray();
            triangles = t.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get { return mesh; } }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        /// <summary>The walkable area is the ground plane y = 0.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            if (Mathf.Abs(sourcePosition.y) > maxDistance) return false;
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return true;
        }
    }

    /// <summary>Walks straight toward its destination at speed; the path ends on arrival.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath) return;
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            if (transform.position == destination) hasPath = false;
        }
    }
}
