/*
 * Plays named states on an Animator and reports when the current state of the watched layer
 * finishes. Update polls normalizedTime on _LayerIndex. Once it reaches 1, Update runs the stored
 * callback once, destroys the object when IsDestory is set, and stops polling until Play runs
 * again.
 */
using System;
using UnityEngine;


namespace jalvoLia
{
    public class AnimatorWidget : MonoBehaviour
    {
        public Animator Animer;
        public bool IsDestory;
        private Action finishCallback;
        private int _LayerIndex;
        private bool _IsPause;

        private void Awake()
        {
            if (Animer == null)
            {
                Animer = GetComponent<Animator>();
            }
            _IsPause = false;
            _LayerIndex = 0;
        }

        private void Update()
        {
            if (_IsPause)
            {
                return;
            }
            // normalizedTime keeps counting across loops, so a looping state also triggers as soon
            // as its first cycle ends.
            float t = Animer.GetCurrentAnimatorStateInfo(_LayerIndex).normalizedTime;
            if (t >= 1)
            {
                if (finishCallback != null)
                {
                    finishCallback();
                    finishCallback = null;
                }
                if (IsDestory)
                {
                    Destroy(gameObject);
                }
                _IsPause = true;
            }
        }

        public void Play(string name)
        {
            if (!Animer.enabled)
            {
                Animer.enabled = true;
            }
            // On an inactive object nothing plays and the polling flag stays as it was, though the
            // Animator has already been enabled above.
            if (gameObject.activeInHierarchy)
            {
                Animer.Play(name);
                _IsPause = false;
            }
        }

        /// <summary>
        /// The callback is stored even when the object is inactive and Play does nothing.
        /// </summary>
        public void Play(string name, Action callback)
        {
            SetCallback(callback);
            Play(name);
        }

        public void Recover()
        {
            Animer.enabled = true;
        }

        public void Pause()
        {
            Animer.enabled = false;
        }

        /// <summary>
        /// Chooses the watched layer; an index not below layerCount falls back to layer 0 and logs
        /// an error.
        /// </summary>
        public void AddStateInfo(int layerIndex)
        {
            if (layerIndex < Animer.layerCount)
            {
                _LayerIndex = layerIndex;
            }
            else
            {
                _LayerIndex = 0;
                UnityEngine.Debug.LogError("动画层数错误：" + layerIndex);
            }
        }

        public void SetCallback(Action callback)
        {
            finishCallback = callback;
        }
    }
}
