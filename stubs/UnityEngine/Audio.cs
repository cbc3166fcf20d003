// Stand-in for Unity's audio (AudioSource, AudioListener, AudioClip.Create) and Handheld.Vibrate: nothing is
// heard, but a source plays for its clip's length (over the pitch) in the loop's unscaled time, as audio runs
// in Unity regardless of Time.timeScale; one-shots count as playing too, and loops play until stopped.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AudioClip
    {
        /// <summary>A silent clip of lengthSamples samples at frequency Hz (its length is their ratio).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (channels <= 0) throw new ArgumentException("Number of channels must be greater than zero.");
            if (frequency <= 0) throw new ArgumentException("Frequency must be greater than zero.");
            if (lengthSamples <= 0) throw new ArgumentException("Length of created clip must be larger than 0");
            return new AudioClip
            {
                name = name ?? "",
                m_Length = (float)lengthSamples / frequency
            };
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;

        // Runtime state: not copied by Instantiate.
        [NonSerialized] bool m_Playing;            // Play was called and Stop was not
        [NonSerialized] float m_StartClock;        // audio clock at which position 0 of the clip plays
        [NonSerialized] List<float> m_OneShotEnds; // audio clock at which each one-shot ends

        /// <summary>The clip Play plays; giving the source another clip stops the one playing, as in Unity.</summary>
        public AudioClip clip
        {
            get => m_Clip;
            set
            {
                if (m_Clip == value) return;
                m_Clip = value;
                m_Playing = false;
            }
        }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        /// <summary>Playback speed, -3 to 3; a clip lasts length / |pitch|.</summary>
        public float pitch
        {
            get => m_Pitch;
            set
            {
                float v = Mathf.Clamp(value, -3f, 3f);
                if (m_Playing) { float pos = Position(); m_Pitch = v; SetPosition(pos); }
                else m_Pitch = v;
            }
        }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }

        float Now => Time.unscaledTime;
        float Speed => Math.Abs(m_Pitch);

        /// <summary>Seconds into the clip (before wrapping for a loop); negative while a PlayDelayed waits.</summary>
        float Position() => (Now - m_StartClock) * Speed;
        void SetPosition(float pos) { m_StartClock = Now - (Speed > 0 ? pos / Speed : 0); }

        /// <summary>Whether the clip (or a one-shot) is still sounding: for a loop until Stop, otherwise until
        /// the clip's length has played. A disabled source, or one on an inactive object, is not playing.</summary>
        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) return false;
                if (m_Playing && m_Clip != null)
                {
                    if (m_Loop) return true;
                    if (Position() < m_Clip.length) return true;
                    m_Playing = false;
                }
                if (m_OneShotEnds != null)
                {
                    float now = Now;
                    m_OneShotEnds.RemoveAll(end => end <= now);
                    if (m_OneShotEnds.Count > 0) return true;
                }
                return false;
            }
        }

        public void Play() => PlayDelayed(0f);

        /// <summary>Starts the clip from the beginning after the delay (in seconds).</summary>
        public void PlayDelayed(float delay)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (m_Clip == null) return;
            m_Playing = true;
            SetPosition(-Math.Max(0f, delay) * Speed);
        }

        /// <summary>Plays the clip once over whatever is playing; the source stays playing until it ends.</summary>
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (m_OneShotEnds == null) m_OneShotEnds = new List<float>();
            m_OneShotEnds.Add(Now + (Speed > 0 ? clip.length / Speed : float.PositiveInfinity));
        }

        /// <summary>Stops the clip and every one-shot.</summary>
        public void Stop()
        {
            m_Playing = false;
            m_OneShotEnds?.Clear();
        }

        /// <summary>A source added to (or cloned onto) an active object plays its clip at once when playOnAwake is set.</summary>
        internal override void OnAttached()
        {
            if (m_PlayOnAwake && m_Clip != null && isActiveAndEnabled) Play();
        }

        internal override void OnDetached() { Stop(); }
    }

    /// <summary>The phone's vibrator: each call is counted and logged.</summary>
    public static class Handheld
    {
        static int s_VibrateCount;

        public static void Vibrate()
        {
            s_VibrateCount++;
            Debug.Log("Handheld.Vibrate (" + s_VibrateCount + ")");
        }
    }
}
