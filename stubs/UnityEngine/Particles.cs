// Stand-in for Unity's ParticleSystem (with its main and colour-over-lifetime modules, the MinMaxGradient value
// and the Particle struct) and ParticleSystemRenderer. Nothing is drawn, but the play state is real and
// particles are simulated plainly on the loop's time (read lazily when the system is asked): emitted at the
// emission rate while playing, each living startLifetime. Modules are structs that read and write through to
// their system, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxGradient
        {
            [SerializeField] Color m_Color;

            public MinMaxGradient(Color color) { m_Color = color; }
            public Color color { get => m_Color; set => m_Color = value; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Color32 startColor { get; set; }
            public float remainingLifetime { get; set; }
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public MinMaxGradient startColor { get => m_System.m_StartColor; set => m_System.m_StartColor = value; }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem m_System;
            internal ColorOverLifetimeModule(ParticleSystem system) { m_System = system; }
            public MinMaxGradient color { get => m_System.m_ColorOverLifetime; set => m_System.m_ColorOverLifetime = value; }
        }

        enum State { Stopped, Playing, Paused }

        [SerializeField] float m_StartLifetime = 5f;
        [SerializeField] float m_StartSpeed = 5f;
        [SerializeField] MinMaxGradient m_StartColor = Color.white;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] float m_RateOverTime = 10f;
        [SerializeField] MinMaxGradient m_ColorOverLifetime = Color.white;

        // Runtime state: not copied by Instantiate.
        [NonSerialized] State m_State = State.Stopped;
        [NonSerialized] float m_Time;
        [NonSerialized] float m_LastSample;
        [NonSerialized] float m_EmitCarry;
        [NonSerialized] List<Particle> m_Particles = new List<Particle>();
        [NonSerialized] System.Random m_Random;

        public MainModule main => new MainModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        /// <summary>Unity 5's direct settings (now on the main module); a prefab may set them by these names.</summary>
        public Color startColor { get => m_StartColor.color; set => m_StartColor = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }

        public bool isPlaying { get { Advance(); return m_State == State.Playing; } }
        public bool isStopped { get { Advance(); return m_State == State.Stopped; } }
        public bool isPaused { get { Advance(); return m_State == State.Paused; } }
        public int particleCount { get { Advance(); return m_Particles.Count; } }

        /// <summary>Seconds since the system started playing.</summary>
        public float time
        {
            get { Advance(); return m_Time; }
            set { Advance(); m_Time = Math.Max(0f, value); }
        }

        float Now => Time.time;
        float Rand() => (float)(m_Random ?? (m_Random = new System.Random(GetInstanceID()))).NextDouble();

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren || gameObject == null) { yield return this; yield break; }
            yield return this;
            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
                if (!ReferenceEquals(ps, this)) yield return ps;
        }

        /// <summary>Starts the system (from the beginning when stopped), or resumes it when paused.</summary>
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var ps in Systems(withChildren)) ps.PlaySelf(); }
        void PlaySelf()
        {
            Advance();
            if (m_State == State.Paused) { m_State = State.Playing; m_LastSample = Now; return; }
            if (m_State == State.Playing) return;
            m_State = State.Playing;
            m_EmitCarry = 0f;
            m_LastSample = Now;
        }

        /// <summary>Stops emitting at once; the particles alive die out as they would.</summary>
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.Advance();
                ps.m_State = State.Stopped;
                ps.m_Time = 0f;
            }
        }
        public void Pause(bool withChildren)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.Advance();
                if (ps.m_State == State.Playing || ps.m_Particles.Count > 0) ps.m_State = State.Paused;
            }
        }

        /// <summary>Copies the particles alive into the array (as many as fit); gives how many.</summary>
        public int GetParticles(Particle[] particles)
        {
            if (particles == null) throw new ArgumentNullException(nameof(particles));
            Advance();
            int n = Math.Min(particles.Length, m_Particles.Count);
            for (int i = 0; i < n; i++) particles[i] = m_Particles[i];
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            if (particles == null) throw new ArgumentNullException(nameof(particles));
            Advance();
            m_Particles.Clear();
            for (int i = 0; i < Math.Min(size, particles.Length); i++)
                if (particles[i].remainingLifetime > 0f) m_Particles.Add(particles[i]);
        }

        /// <summary>Runs the simulation on by the loop time passed since it was last asked.</summary>
        void Advance()
        {
            float now = Now;
            if (now <= m_LastSample) { if (now < m_LastSample - 1f) m_LastSample = now; return; }
            float dt = now - m_LastSample;
            m_LastSample = now;
            if (m_State == State.Paused || gameObject == null || !gameObject.activeInHierarchy) return;
            if (m_State == State.Stopped && m_Particles.Count == 0) return;
            Simulate(dt);
        }

        void Simulate(float dt)
        {
            if (dt <= 0f) return;
            for (int i = m_Particles.Count - 1; i >= 0; i--)
            {
                var p = m_Particles[i];
                p.remainingLifetime -= dt;
                if (p.remainingLifetime <= 0f) { m_Particles.RemoveAt(i); continue; }
                p.position += p.velocity * dt;
                m_Particles[i] = p;
            }
            if (m_State != State.Playing) return;

            float rate = m_RateOverTime;
            if (rate > 0f)
            {
                float exact = rate * dt + m_EmitCarry;
                int n = (int)Math.Floor(exact);
                m_EmitCarry = exact - n;
                // Newest first: the i-th newest has lived i steps already; older ones would be dead.
                float step = 1f / rate;
                var born = new List<float>();
                for (int i = 0; i < n; i++)
                {
                    float age = i * step;
                    if (age >= m_StartLifetime) break;
                    born.Add(age);
                }
                for (int i = born.Count - 1; i >= 0; i--) AddParticle(born[i]);
            }
            m_Time += dt;
        }

        void AddParticle(float age)
        {
            float life = m_StartLifetime;
            if (life - age <= 0f) return;
            var dir = new Vector3(Rand() * 2 - 1, Rand() * 2 - 1, Rand() * 2 - 1).normalized;
            var p = new Particle
            {
                remainingLifetime = life - age,
                startColor = m_StartColor.color,
                velocity = dir * m_StartSpeed
            };
            p.position = p.velocity * age;
            m_Particles.Add(p);
        }

        /// <summary>A system added to (or cloned onto) an active object, or whose object becomes active, starts playing when playOnAwake is set.
        /// An object without a ParticleSystemRenderer gets one.</summary>
        internal override void OnAttached()
        {
            // Unity gives a particle system its renderer (with the default particle material).
            if (gameObject != null && GetComponent<ParticleSystemRenderer>() == null)
                gameObject.AddComponent<ParticleSystemRenderer>().sharedMaterial = ParticleSystemRenderer.DefaultMaterial;
            m_LastSample = Now;
            if (m_PlayOnAwake && gameObject != null && gameObject.activeInHierarchy) PlaySelf();
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        static Material s_Default;
        /// <summary>Unity's "Default-ParticleSystem" material, shared by renderers added without one.</summary>
        internal static Material DefaultMaterial =>
            s_Default != null ? s_Default : (s_Default = new Material(Shader.Find("Particles/Standard Unlit")) { name = "Default-ParticleSystem" });
    }
}
