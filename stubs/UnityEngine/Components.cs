// Stand-in for the Unity engine (UnityEngine): the built-in components and assets the game's
// scripts touch. They keep their values; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>
        /// The stored array itself is returned, so writing an element changes the renderer, unlike
        /// Unity, which returns a copy.
        /// </summary>
        public Material[] materials
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material() };
                return m_Materials;
            }
        }

        /// <summary>The first material; setting it replaces the first slot only.</summary>
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; } = 2000;
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }

    public class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;
        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }

    public class ParticleSystem : Component
    {
        internal bool playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    /// <summary>One event of an animation clip: at time (seconds into the clip) the animator sends
    /// functionName to its object.</summary>
    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>Plays one looping clip (length and events given by the scene or prefab), scaled by
    /// speed, while enabled and active; it starts over after being stopped.</summary>
    public class Animator : Behaviour
    {
        [SerializeField] private float m_Speed = 1f;
        public float clipLength = 1f;
        public List<AnimationEvent> clipEvents = new List<AnimationEvent>();
        private float clipTime;
        private bool wasRunning;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        internal void Advance(float deltaTime)
        {
            if (!enabled || clipLength <= 0f) { wasRunning = false; return; }
            if (!wasRunning) clipTime = 0f;
            wasRunning = true;
            float start = clipTime, end = clipTime + deltaTime * m_Speed;
            for (float cycle = 0f; cycle < end; cycle += clipLength)
                foreach (AnimationEvent e in clipEvents.ToArray())
                    if (cycle + e.time > start && cycle + e.time <= end && !destroyed && enabled) gameObject.SendMessage(e.functionName);
            clipTime = end % clipLength;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here, where Unity gives the clip's real duration.
        /// </summary>
        internal float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Loop;
        /// <summary>
        /// This value is only kept: nothing plays on Awake here, unlike Unity, which plays the clip
        /// when it is set.
        /// </summary>
        [SerializeField] private bool m_PlayOnAwake = true;
        private float playedAt = float.NegativeInfinity;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        public bool isPlaying
        {
            get { return m_Clip != null && (Time.time - playedAt < m_Clip.length || (m_Loop && playedAt > float.NegativeInfinity)); }
        }

        public void Play()
        {
            playedAt = Time.time;
            Debug.Log("AudioSource " + name + " plays " + (m_Clip == null ? "nothing" : m_Clip.name));
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class TextAsset : Object
    {
        internal string content = string.Empty;
        public string text { get { return content; } }
    }

    public enum ForceMode { Impulse = 1 }

    public enum RigidbodyConstraints { FreezePositionX = 2 }

    public class Rigidbody : Component
    {
        [SerializeField] private RigidbodyConstraints m_Constraints;
        internal Vector3 velocity;

        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }

        /// <summary>An impulse acts at once on a unit mass; forces are not simulated.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Other modes do nothing and mass is ignored; velocity never moves the body here.
            if (mode == ForceMode.Impulse) velocity = velocity + force;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        /// <summary>
        /// The ray starts at the screen point itself and runs along world forward, ignoring the
        /// camera's position and projection, unlike Unity.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }
}
