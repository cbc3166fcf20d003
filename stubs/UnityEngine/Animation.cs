// Stand-in for Unity's Animator (with AnimatorStateInfo, RuntimeAnimatorController and AnimationClip): nothing
// is animated, but Play keeps the state played on its one layer and its time runs on while the Animator is
// enabled on an active object (Time.time), so GetCurrentAnimatorStateInfo gives the state and
// its normalizedTime (time over the state's length: its clip's length from the controller, else 1 s, the
// length Unity gives a state without a motion).
using System;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        [SerializeField] float m_Length = 1f;

        /// <summary>Stand-in only: a clip of that name and length (Unity makes clips in the editor).</summary>
        public AnimationClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        public float length => m_Length;
    }

    /// <summary>The states an Animator plays, on one layer: one state per clip, named as the clip.</summary>
    public class RuntimeAnimatorController : Object
    {
        [SerializeField] AnimationClip[] m_AnimationClips = new AnimationClip[0];
        [SerializeField] string m_DefaultState = "";

        /// <summary>Stand-in only: a one-layer controller with these clips; the first is the default state.</summary>
        public RuntimeAnimatorController(params AnimationClip[] clips)
        {
            m_AnimationClips = clips ?? new AnimationClip[0];
            if (m_AnimationClips.Length > 0 && m_AnimationClips[0] != null) m_DefaultState = m_AnimationClips[0].name;
        }
        internal string DefaultState => m_DefaultState ?? "";

        internal AnimationClip FindClip(string state)
        {
            foreach (var c in m_AnimationClips) if (c != null && c.name == state) return c;
            return null;
        }
    }

    public struct AnimatorStateInfo
    {
        internal float m_NormalizedTime;
        /// <summary>Passes of the state so far: 0 at the start, 1 at the end of the first pass, growing on.</summary>
        public float normalizedTime => m_NormalizedTime;
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;

        class LayerState { public string Name = ""; public float Time; public float LastSample; }
        [NonSerialized] LayerState[] m_Layers;

        /// <summary>The controller; none counts as clip-less states.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; m_Layers = null; }
        }

        /// <summary>A controller here has one layer.</summary>
        public int layerCount => 1;

        LayerState[] Layers
        {
            get
            {
                if (m_Layers == null || m_Layers.Length != layerCount)
                {
                    m_Layers = new LayerState[layerCount];
                    string def = m_Controller != null ? m_Controller.DefaultState : "";
                    for (int i = 0; i < m_Layers.Length; i++) m_Layers[i] = new LayerState { Name = def, LastSample = Time.time };
                }
                return m_Layers;
            }
        }

        /// <summary>Moves a layer's time on to now, if the Animator runs (enabled, on an active object).</summary>
        LayerState Sample(int layer)
        {
            var s = Layers[layer];
            float now = Time.time;
            // Time.time is behind during a fixed step: the clock only moves forward.
            if (now > s.LastSample)
            {
                if (isActiveAndEnabled) s.Time += (now - s.LastSample);
                s.LastSample = now;
            }
            return s;
        }

        float LengthOf(string state)
        {
            var clip = m_Controller != null ? m_Controller.FindClip(state) : null;
            return clip != null && clip.length > 0 ? clip.length : 1f;
        }

        internal override void OnAttached() { m_Layers = null; var _ = Layers; }

        /// <summary>Plays the state on the layer (-1: the first). With no normalizedTime a state already playing goes
        /// on, as in Unity; otherwise it starts at that fraction. On an inactive object nothing happens, with
        /// Unity's warning.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Animator is not playing an AnimatorController");
                return;
            }
            int l = layer < 0 ? 0 : layer;
            if (l >= layerCount)
            {
                Debug.LogWarning("Invalid Layer Index '" + layer + "'");
                return;
            }
            var s = Sample(l);
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (s.Name == stateName) return;
                normalizedTime = 0f;
            }
            s.Name = stateName ?? "";
            s.Time = normalizedTime * LengthOf(s.Name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var s = Sample(layerIndex);
            return new AnimatorStateInfo { m_NormalizedTime = s.Time / LengthOf(s.Name) };
        }
    }
}
