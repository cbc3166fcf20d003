/*
 * Controls one particle or sprite effect instance and its lifetime. Awake caches the particle
 * system and child renderers. For reusable effects it also registers the instance with the
 * EffectManager pool under effectOrder. Update counts elapsed time; after deathtimer seconds a
 * one-shot effect is destroyed, while a pooled one is stopped, reset and deactivated so the
 * manager can hand it out again.
 */
using UnityEngine;

namespace jalvoLia
{
    public class EffectBehaviour : MonoBehaviour
    {
        public bool isDestroy;
        public float deathtimer = 10;
        public string effectOrder;
        public Transform tran;
        public ParticleSystemWidget particleWidget;
        public Animator animCtrl;

        private float _timer;
        private ParticleSystem _particleSystem;
        private ParticleSystemRenderer[] _renderers;
        private SpriteRenderer[] _sprRenderers;

        private void Awake()
        {
            tran = transform;
            _particleSystem = GetComponent<ParticleSystem>();
            _renderers = GetComponentsInChildren<ParticleSystemRenderer>();
            _sprRenderers = GetComponentsInChildren<SpriteRenderer>();
            if (!isDestroy)
            {
                Singleton<EffectManager>.Instance.Add(effectOrder, this);
            }
        }

        void Start()
        {

        }

        void Update()
        {
            // The timer resets only in Clean, so a pooled effect's lifetime restarts from zero
            // only after it has been cleaned.
            _timer += Time.deltaTime;
            if (_timer >= deathtimer)
            {
                if (isDestroy)
                {
                    Destroy(gameObject);
                }
                else
                {
                    Clean();
                }
            }
        }

        public void SetParent(Transform parent)
        {
            transform.SetParent(parent);
            // The parent's z position is cast to an int offset and added, so repeated calls
            // accumulate; z 5.7 adds 5 and z -2.9 adds -2.
            int offset = (int)(parent.localPosition.z);
            if (_renderers != null)
            {
                for (int i = 0; i < _renderers.Length; i++)
                {
                    _renderers[i].sortingOrder += offset;
                }
            }

            if (_sprRenderers != null)
            {
                for (int i = 0; i < _sprRenderers.Length; i++)
                {
                    _sprRenderers[i].sortingOrder += offset;
                }
            }
        }

        public void Clean()
        {
            Stop();
            _timer = 0;
            gameObject.SetActive(false);
        }

        public void Stop()
        {
            if (_particleSystem != null)
            {
                _particleSystem.Stop(true);
            }
        }

        public void Pause()
        {
            if (_particleSystem != null)
            {
                _particleSystem.Pause(true);
            }
        }

        /// <summary>
        /// Rewinds to time 0 before playing, child systems included.
        /// </summary>
        public void Play()
        {
            if (_particleSystem != null)
            {
                _particleSystem.time = 0;
                _particleSystem.Play(true);
            }
        }

        public void Play(string name)
        {
            if (animCtrl != null)
            {
                animCtrl.Play(name);
            }
        }

        /// <summary>
        /// The index is into the sprite renderers collected in Awake, in hierarchy order.
        /// </summary>
        public Transform GetSpriteRenderer(int index)
        {
            return _sprRenderers[index].transform;
        }
    }
}
