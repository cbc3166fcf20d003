/*
 * Applies colour, sorting order and play or stop to every particle system under this object,
 * including inactive children, which Awake collects once. SetColor changes both new and already
 * emitted particles, while SetOrderInLayer shifts each renderer's current order.
 */
using UnityEngine;

namespace jalvoLia
{
    public class ParticleSystemWidget : MonoBehaviour
    {
        public ParticleSystem[] particleSystems;
        public ParticleSystemRenderer[] particleSystemRenderers;
        protected Color _cacheColor = Color.clear;

        void Awake()
        {
            particleSystems = GetComponentsInChildren<ParticleSystem>(true);
            particleSystemRenderers = GetComponentsInChildren<ParticleSystemRenderer>(true);
        }

        public void SetColor(Color color)
        {
            // Repeating the last colour is skipped; since the cache starts as Color.clear, a first
            // call with clear does nothing.
            if (color == _cacheColor)
            {
                return;
            }
            _cacheColor = color;
            for (int i = 0; i < particleSystems.Length; i++)
            {
                ParticleSystem.MainModule main = particleSystems[i].main;
                main.startColor = color;

                ParticleSystem.ColorOverLifetimeModule cctModule = particleSystems[i].colorOverLifetime;
                cctModule.color = color;

                // Live particles keep their own start colour, so they are read out, recoloured and
                // written back.
                ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSystems[i].particleCount];
                int count = particleSystems[i].GetParticles(particles);
                for (int ii = 0; ii < count; ii++)
                {
                    particles[ii].startColor = color;
                }
                particleSystems[i].SetParticles(particles, count);
            }
        }

        public void SetOrderInLayer(int order)
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                // Renderers are indexed by system position, so each system needs its renderer in
                // the same hierarchy order; the added orders build up across calls.
                ParticleSystemRenderer r = particleSystemRenderers[i];

                r.sortingOrder += order;
            }
        }

        public void Play()
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                if (!particleSystems[i].isPlaying)
                {
                    particleSystems[i].Play();
                }
            }
        }

        public void Stop()
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                if (!particleSystems[i].isStopped)
                {
                    particleSystems[i].Stop();
                }
            }
        }
    }
}
