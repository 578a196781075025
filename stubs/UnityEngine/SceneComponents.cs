// Stand-in for the Unity engine's scene components (UnityEngine): Camera, Canvas, renderers, colliders, Animator, ParticleSystem, AudioSource, StaticBatchingUtility; written for this project's callers.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>A perspective camera (60° field of view) looking along its local +z onto a Screen-sized view.</summary>
    public sealed class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();

        public Camera()
        {
            s_Cameras.Add(this);
        }

        /// <summary>The first enabled camera tagged MainCamera on an active GameObject.</summary>
        public static Camera main
        {
            get
            {
                s_Cameras.RemoveAll(c => c.m_Destroyed);
                foreach (Camera c in s_Cameras)
                {
                    if (c.m_Enabled && c.m_GameObject != null && c.m_GameObject.m_ActiveInHierarchy && c.m_GameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// Fixed at 60 degrees, Unity's default, with no fieldOfView property to change it as Unity
        /// allows.
        /// </summary>
        private const float FieldOfView = 60f;

        private float PixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private float PixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        private float HalfHeightAt(float depth)
        {
            return (float)Math.Tan(FieldOfView * Math.PI / 360.0) * depth;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 p = t.position;
            Vector3 local = Transform.QRotate(Transform.QInverse(t.rotation), new Vector3(position.x - p.x, position.y - p.y, position.z - p.z));
            float halfH = HalfHeightAt(local.z);
            float halfW = halfH * PixelWidth / PixelHeight;
            float sx = halfW == 0f ? 0f : (local.x / halfW * 0.5f + 0.5f) * PixelWidth;
            float sy = halfH == 0f ? 0f : (local.y / halfH * 0.5f + 0.5f) * PixelHeight;
            return new Vector3(sx, sy, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfH = HalfHeightAt(position.z);
            float halfW = halfH * PixelWidth / PixelHeight;
            Vector3 local = new Vector3((position.x / PixelWidth - 0.5f) * 2f * halfW, (position.y / PixelHeight - 0.5f) * 2f * halfH, position.z);
            Transform t = transform;
            Vector3 r = Transform.QRotate(t.rotation, local);
            Vector3 p = t.position;
            return new Vector3(p.x + r.x, p.y + r.y, p.z + r.z);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
    }

    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material m_Material;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>The renderer's own material (made on first use).</summary>
        public Material material
        {
            // A new default Material here, unlike Unity, which gives a copy of the renderer's
            // shared material on first access.
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public void SetPositions(Vector3[] positions)
        {
            m_Positions = (Vector3[])positions.Clone();
        }
    }

    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public sealed class BoxCollider : Collider
    {
    }

    /// <summary>Keeps the state it was told to play; there are no animation clips, so no animation events fire.</summary>
    public sealed class Animator : Behaviour
    {
        private int m_StateHash;

        /// <summary>The state's id: the CRC-32 of its name.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public void Play(int stateNameHash)
        {
            m_StateHash = stateNameHash;
        }
    }

    public enum ParticleSystemGradientMode
    {
        Color = 0,
        Gradient = 1,
        TwoColors = 2,
        TwoGradients = 3,
        RandomColor = 4
    }

    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        private MinMaxGradient m_StartColor = new MinMaxGradient(new Color(1f, 1f, 1f, 1f));

        /// <summary>A system plays (and loops) until it is stopped; no particles are simulated here.</summary>
        public bool IsAlive()
        {
            return m_Playing;
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxGradient startColor
            {
                get { return m_System.m_StartColor; }
                set { m_System.m_StartColor = value; }
            }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                mode = ParticleSystemGradientMode.Color;
                this.color = color;
            }

            public ParticleSystemGradientMode mode { get; set; }

            public Color color { get; set; }
        }
    }

    /// <summary>Plays nothing aloud; keeps what it was set to and whether it was told to play.</summary>
    public sealed class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private bool m_Playing;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float pitch { get; set; } = 1f;

        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>0 to 1.</summary>
        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void PlayDelayed(float delay)
        {
            // The delay is ignored and the source counts as playing at once, unlike Unity, which
            // starts playback after delay seconds.
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>Batching only changes how meshes are drawn; with nothing drawn there is nothing to combine.</summary>
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }
}
