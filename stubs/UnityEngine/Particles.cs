// Stand-in for Unity's ParticleSystem (with its main, emission and colour-over-lifetime modules, the
// MinMaxCurve and MinMaxGradient values and the Particle struct) and ParticleSystemRenderer. Nothing is drawn,
// but the play state is real and particles are simulated plainly on the loop's time (read lazily when the
// system is asked): emitted at the emission rate while playing, for the duration unless looping, each living
// startLifetime; a non-looping system stops by itself when its duration is over and its particles are gone.
// Modules are structs that read and write through to their system, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemGradientMode { Color = 0, TwoColors = 2 }
    public enum ParticleSystemCurveMode { Constant = 0, TwoConstants = 3 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

    public sealed class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            [SerializeField] ParticleSystemCurveMode m_Mode;
            [SerializeField] float m_ConstantMin, m_ConstantMax;
            [SerializeField] float m_CurveMultiplier;

            public MinMaxCurve(float constant) { m_Mode = ParticleSystemCurveMode.Constant; m_ConstantMin = m_ConstantMax = constant; m_CurveMultiplier = 1f; }
            public float constant { get => m_ConstantMax; set => m_ConstantMax = value; }
            public float constantMin { get => m_ConstantMin; set => m_ConstantMin = value; }
            public float constantMax { get => m_ConstantMax; set => m_ConstantMax = value; }

            /// <summary>The value for a random factor 0..1 (two constants: between them; curves are not kept).</summary>
            public float Evaluate(float time, float lerpFactor) =>
                m_Mode == ParticleSystemCurveMode.TwoConstants ? m_ConstantMin + (m_ConstantMax - m_ConstantMin) * Mathf.Clamp01(lerpFactor)
                : m_Mode == ParticleSystemCurveMode.Constant ? m_ConstantMax : m_CurveMultiplier;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        [Serializable]
        public struct MinMaxGradient
        {
            [SerializeField] ParticleSystemGradientMode m_Mode;
            [SerializeField] Color m_ColorMin, m_ColorMax;

            public MinMaxGradient(Color color) { m_Mode = ParticleSystemGradientMode.Color; m_ColorMin = m_ColorMax = color; }
            public Color color { get => m_ColorMax; set => m_ColorMax = value; }

            /// <summary>The colour for a random factor 0..1 (two colours: between them; gradients are not kept).</summary>
            public Color Evaluate(float time, float lerpFactor) =>
                m_Mode == ParticleSystemGradientMode.TwoColors ? Color.Lerp(m_ColorMin, m_ColorMax, lerpFactor) : m_ColorMax;

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Color32 startColor { get; set; }
            public float startSize { get; set; }
            public float startLifetime { get; set; }
            public float remainingLifetime { get; set; }
            public uint randomSeed { get; set; }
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

        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Looping = true;
        [SerializeField] bool m_Prewarm;
        [SerializeField] MinMaxCurve m_StartDelay = 0f;
        [SerializeField] MinMaxCurve m_StartLifetime = 5f;
        [SerializeField] MinMaxCurve m_StartSpeed = 5f;
        [SerializeField] MinMaxCurve m_StartSize = 1f;
        [SerializeField] MinMaxGradient m_StartColor = Color.white;
        [SerializeField] float m_SimulationSpeed = 1f;
        [SerializeField] bool m_UseUnscaledTime;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] int m_MaxParticles = 1000;
        [SerializeField] ParticleSystemSimulationSpace m_SimulationSpace = ParticleSystemSimulationSpace.Local;
        [SerializeField] bool m_EmissionEnabled = true;
        [SerializeField] MinMaxCurve m_RateOverTime = 10f;
        [SerializeField] MinMaxGradient m_ColorOverLifetime = Color.white;

        // Runtime state: not copied by Instantiate.
        [NonSerialized] State m_State = State.Stopped;
        [NonSerialized] bool m_Emitting;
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

        /// <summary>Seconds since the system started playing (within the current cycle for a loop).</summary>
        public float time
        {
            get { Advance(); return m_Looping && m_Duration > 0 ? m_Time % m_Duration : Math.Min(m_Time, m_Duration); }
            set { Advance(); m_Time = Math.Max(0f, value); }
        }

        float Now => m_UseUnscaledTime ? Time.unscaledTime : Time.time;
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
            m_Emitting = true;
            m_EmitCarry = 0f;
            m_LastSample = Now;
            if (m_Prewarm && m_Looping) Simulate(m_Duration);
        }

        /// <summary>Stops emitting at once; the particles alive die out as they would (or are cleared).</summary>
        public void Stop() => Stop(true, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.Advance();
                ps.m_State = State.Stopped;
                ps.m_Emitting = false;
                ps.m_Time = 0f;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.m_Particles.Clear();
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
            for (int i = 0; i < Math.Min(size, particles.Length) && m_Particles.Count < m_MaxParticles; i++)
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
            Simulate(dt * m_SimulationSpeed);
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

            float t0 = m_Time, t1 = m_Time + dt;
            float delay = m_StartDelay.constant;
            if (m_Emitting && m_EmissionEnabled)
            {
                float from = Math.Max(t0, delay);
                float to = m_Looping ? t1 : Math.Min(t1, delay + m_Duration);
                float rate = m_RateOverTime.constant;
                if (to > from && rate > 0f)
                {
                    float exact = rate * (to - from) + m_EmitCarry;
                    int n = (int)Math.Floor(exact);
                    m_EmitCarry = exact - n;
                    // Newest first: a particle born at b has lived to - b already; older ones would be dead.
                    float step = 1f / rate;
                    var born = new List<float>();
                    for (int i = 0; i < n; i++)
                    {
                        float age = (t1 - to) + i * step;
                        if (age >= MaxLifetime || born.Count + m_Particles.Count >= m_MaxParticles) break;
                        born.Add(age);
                    }
                    for (int i = born.Count - 1; i >= 0; i--) AddParticle(born[i]);
                }
            }
            m_Time = t1;
            if (!m_Looping && m_Time >= delay + m_Duration) m_Emitting = false;
            if (!m_Emitting && m_Particles.Count == 0) { m_State = State.Stopped; m_Time = 0f; }
        }

        float MaxLifetime => Math.Max(m_StartLifetime.constantMax, m_StartLifetime.constantMin);

        void AddParticle(float age)
        {
            if (m_Particles.Count >= m_MaxParticles) return;
            float life = m_StartLifetime.Evaluate(0f, Rand());
            if (life - age <= 0f) return;
            var dir = new Vector3(Rand() * 2 - 1, Rand() * 2 - 1, Rand() * 2 - 1).normalized;
            var p = new Particle
            {
                startLifetime = life,
                remainingLifetime = life - age,
                startSize = m_StartSize.Evaluate(0f, Rand()),
                startColor = m_StartColor.Evaluate(0f, Rand()),
                velocity = dir * m_StartSpeed.Evaluate(0f, Rand()),
                randomSeed = (uint)(Rand() * uint.MaxValue)
            };
            p.position = (m_SimulationSpace == ParticleSystemSimulationSpace.World && transform != null ? transform.position : Vector3.zero) + p.velocity * age;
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
