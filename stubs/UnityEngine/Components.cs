// Stand-in for Unity's built-in components and assets, not the engine: only the members the
// scripts call. Art is a blank placeholder; there is no rendering, sound output or collision
// detection (the host reports contacts).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture texture) { textures[name] = texture; }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Both are empty in this stub; Unity's recompute the normals and the bounds from the
        /// vertices.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Plays for the clip's length; Play after Pause starts the clip again.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        bool playing;
        float startTime;

        public bool isPlaying { get { return playing && clip != null && Time.time - startTime < clip.length; } }
        public void Play() { playing = true; startTime = Time.time; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
    }

    public class AnimationClip : Object
    {
        public float length;
        /// <summary>
        /// Does nothing in this stub; Unity poses the object as the clip stands at that time.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class AnimationState
    {
        public AnimationClip clip = new AnimationClip();
        public float normalizedTime, speed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// An unknown name gets a new default state in this stub, where Unity gives null.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        // Poses are art: nothing is sampled or blended here.
        public void CrossFade(string name) { }
    }

    public struct Particle
    {
        public Vector3 position;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public float minEmission, maxEmission;
        List<Particle> emitted = new List<Particle>();

        public Particle[] particles { get { return emitted.ToArray(); } }
        /// <summary>
        /// This stub adds one particle per call at the object's position, while Unity emits a
        /// random count between minEmission and maxEmission; emit is not read here, though in Unity
        /// it drives continuous emission.
        /// </summary>
        public void Emit() { emitted.Add(new Particle { position = transform.position }); }
        public void ClearParticles() { emitted.Clear(); }
    }

    public class GUIText : Behaviour
    {
        public string text;
        public Material material;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Projector : Behaviour
    {
        public float aspectRatio = 1;
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public struct WheelHit
    {
        public Collider collider;
    }

    public class WheelCollider : Collider
    {
        public float radius, suspensionDistance;
        // Host-only: what the wheel stands on, null in the air.
        public Collider ground;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit { collider = ground };
            return enabled && ground != null;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public float mass = 1, drag, angularDrag;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
        }

        // Pushes the body away from the centre, weaker with distance, nothing beyond the radius.
        public void AddExplosionForce(float force, Vector3 position, float radius)
        {
            Vector3 away = transform.position - position;
            if (away.magnitude < radius) AddForce(away.normalized * force * (1 - away.magnitude / radius), ForceMode.Force);
        }
    }

    /// <summary>
    /// Holds nothing in this stub; in Unity it locks the body to its connected body, or to the
    /// world without one.
    /// </summary>
    public class FixedJoint : Component { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;
        Rect? rect;

        public Rect pixelRect
        {
            get { return rect ?? new Rect(0, 0, Screen.width, Screen.height); }
            set { rect = value; }
        }

        // A real perspective projection: x and y across the view 0..1, z the distance ahead.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = pixelRect.width / pixelRect.height;
            return new Vector3(0.5f + p.x / (p.z * tan * aspect) / 2, 0.5f + p.y / (p.z * tan) / 2, p.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3((position.x - pixelRect.x) / pixelRect.width, (position.y - pixelRect.y) / pixelRect.height, position.z);
        }
    }
}
