/*
 * Plays music and sound effects from clips loaded out of a Resources folder. Every sound plays on
 * an AudioSource component added to one GameObject, which also holds the AudioListener, so Init
 * must run before any play call. Sources come from three groups: a fixed list of looping music
 * sources, a list of effect sources that grows when every source is busy, and a dictionary that
 * gives each name its own source for the PlaySpeciSound family. Clips are looked up only in the
 * cache that InitClip fills. Stored music and effect volumes are reapplied whenever a music or
 * effect source is handed out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class AudioManager : Singleton<AudioManager>
    {
        /// <summary>
        /// Clip cache keyed by the exact name given to InitClip; every play call looks clips up
        /// here.
        /// </summary>
        private Dictionary<string, AudioClip> _audioClipDic;
        /// <summary>
        /// One dedicated source per name for the PlaySpeciSound family, created on first use and
        /// never removed, so a name that is still playing is not started again.
        /// </summary>
        private Dictionary<string, AudioSource> _speciAudioPool;
        private List<AudioSource> _audioBgmList;
        private List<AudioSource> _audioSourceList;
        /// <summary>
        /// Number of effect sources Init creates; the list can grow past this when all of them are
        /// busy.
        /// </summary>
        private int _audioSourceCount = 5;
        /// <summary>
        /// Number of music sources Init creates; GetBgmSource reuses these and never adds more.
        /// </summary>
        private int _audioBgmCount = 1;
        private GameObject _obj;
        private float _volumeBgm = 1f;
        private float _volumeSound = 1f;

        private AudioManager()
        {
            _audioClipDic = new Dictionary<string, AudioClip>();
            _speciAudioPool = new Dictionary<string, AudioSource>();
            _audioSourceList = new List<AudioSource>();
            _audioBgmList = new List<AudioSource>();
        }

        /// <summary>
        /// A second call to Init adds another five effect sources and one music source to the same
        /// object, because the loops add sources without checking what already exists.
        /// </summary>
        public void Init(params string[] clipNames)
        {
            if (_obj == null)
            {
                _obj = new GameObject("AudioManager");
                _obj.AddComponent<AudioListener>();
            }

            for (var i = 0; i < _audioSourceCount; i++)
            {
                var audioSource = SpawnAudioSource();
                _audioSourceList.Add(audioSource);
            }
            for (var i = 0; i < _audioBgmCount; i++)
            {
                var audioSource = SpawnAudioSource();
                audioSource.loop = true;
                _audioBgmList.Add(audioSource);
            }
            if (clipNames != null)
            {
                InitClip(clipNames);
            }
        }

        public void InitClip(string[] clipNames)
        {
            foreach (var clipName in clipNames)
            {
                // Clips load from GameMuice/<name>. A missing asset loads as null and is still
                // cached, so later play calls get a null clip instead of the placeholder from
                // GetAudioClip.
                var clip = Resources.Load<AudioClip>(string.Format("GameMuice/{0}", clipName));
                // The first load of a name is kept; a repeated name is loaded again but the result
                // is discarded.
                if (!_audioClipDic.ContainsKey(clipName))
                {
                    _audioClipDic.Add(clipName, clip);
                }
            }
        }

        public void PlayBgm(string name)
        {
            var audioSource = GetBgmSource();
            // The clip is reassigned only when the name differs. Play on a source that is already
            // playing restarts the track from the beginning.
            if (audioSource.clip == null || audioSource.clip.name != name)
            {
                audioSource.clip = GetAudioClip(name);
            }
            audioSource.Play();
        }
        

        public void PlaySpeciSound(string name)
        {
            // With IsMusic off the call does nothing. This setting gates all the Speci and
            // PlayPitch methods, but not PlayBgm or PlaySound.
            if (!GameGlobalData.GameSettingPrefas.IsMusic)
            {
            }
            else
            {
                if (!_speciAudioPool.ContainsKey(name))
                {
                    var audioSource = SpawnAudioSource();
                    _speciAudioPool.Add(name, audioSource);
                }
                if (!_speciAudioPool[name].isPlaying)
                {
                    var clip = GetAudioClip(name);
                    // PlayOneShot takes the clip as an argument, so this overload leaves the
                    // source's clip, pitch and loop as earlier calls for this name set them.
                    _speciAudioPool[name].volume = _volumeSound;
                    _speciAudioPool[name].PlayOneShot(clip);
                }
            }
        }

        public void PlaySpeciSound( string name,float pitch, float volume)
        {
            if (!GameGlobalData.GameSettingPrefas.IsMusic)
            {
            }
            else
            {
                if (!_speciAudioPool.ContainsKey(name))
                {
                    var audioSource = SpawnAudioSource();
                    _speciAudioPool.Add(name, audioSource);
                }
                if (!_speciAudioPool[name].isPlaying)
                {
                    var clip = GetAudioClip(name);
                    _speciAudioPool[name].volume = volume;
                    // Pitch and volume stay on the pooled source afterwards, so later plays of
                    // this name inherit this pitch, and PlayPitch reads it as its base.
                    _speciAudioPool[name].pitch =pitch;
                    _speciAudioPool[name].clip = clip;
                    _speciAudioPool[name].Play();
                }
            }
        }

        public void PlaySpeciSound(string name,bool isLoop)
        {
            if (!GameGlobalData.GameSettingPrefas.IsMusic)
            { 
            }
            else
            {
                if (!_speciAudioPool.ContainsKey(name))
                {
                    var audioSource = SpawnAudioSource();
                    _speciAudioPool.Add(name, audioSource);
                }
                if (!_speciAudioPool[name].isPlaying)
                {
                    var clip = GetAudioClip(name);
                    _speciAudioPool[name].volume = _volumeSound;
                    // With isLoop true the name repeats until StopSpeciSound. The flag also stays
                    // set for later plays of the name through the other overloads.
                    _speciAudioPool[name].loop = isLoop;
                    _speciAudioPool[name].clip = clip;
                    _speciAudioPool[name].Play();
                }
            }
        }

        /// <summary>
        /// Only sources in the Speci pool are affected; names played through PlaySound are stopped
        /// with StopSound.
        /// </summary>
        public void StopSpeciSound(string name)
        {
            if (_speciAudioPool.ContainsKey(name))
            {
                if (_speciAudioPool[name].isPlaying)
                {
                    _speciAudioPool[name].Stop();
                }
            }
        }

        public void PlaySound(string name)
        {
            PlaySound(name, false);
        }
        
        public void PlaySound(string name,float delay, int count, float offset)
        {
            // Example: delay 1, count 3 and offset 0.5 play at 1, 1.5 and 2 seconds, because all
            // the inner timers are registered together when the outer one fires.
            Timer.Register(delay, ()=>
            {
                for (var i = 0; i < count; i++)
                {
                    Timer.Register(i * offset, () =>
                    {
                        PlaySound(name);
                    });
                }
            });
        }
        
        /// <summary>
        /// Reports only the first effect source whose clip has this name, even if a later source
        /// holding the same clip is the one playing.
        /// </summary>
        public bool IsPlaying(string name)
        {
            for (int i = 0; i < _audioSourceList.Count; i++)
            {
                if (_audioSourceList[i].clip != null && _audioSourceList[i].clip.name == name)
                {
                    return _audioSourceList[i].isPlaying;
                }
            }
            return false;
        }

        /// <summary>
        /// Stops only the first matching source; other sources playing the same clip continue.
        /// </summary>
        public void StopSound(string name)
        {
            for (int i = 0; i < _audioSourceList.Count; i++)
            {
                if (_audioSourceList[i].clip != null && _audioSourceList[i].clip.name == name)
                {
                    _audioSourceList[i].Stop();
                    break;
                }
            }
        }

        /// <summary>
        /// 播放音效
        /// </summary>
        public void PlaySound(string name, bool isReuse = false)
        {
            // isReuse keeps the picked source's clip when it already has this name; otherwise the
            // clip is always set. Loop is cleared because effect sources are shared across names.
            var audioSource = GetSoundSource(name);
            if (isReuse)
            {
                if (audioSource.clip == null || audioSource.clip.name != name)
                {
                    audioSource.clip = GetAudioClip(name);
                }
            }
            else
            {
                audioSource.clip = GetAudioClip(name);
            }
            audioSource.loop = false;
            audioSource.Play();
        }

        private AudioSource SpawnAudioSource()
        {
            // Every source is added to _obj, so this throws if Init has not created it yet.
            var audioSource = _obj.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            return audioSource;
        }

        private AudioSource GetBgmSource()
        {
            AudioSource audioSource = null;
            for (int i = 0; i < _audioBgmList.Count; i++)
            {
                if (!_audioBgmList[i].isPlaying)
                {
                    audioSource = _audioBgmList[i];
                    break;
                }
            }

            // When every music source is busy, the first one is taken, so a new track replaces the
            // one playing there.
            if (audioSource == null)
            {
                audioSource = _audioBgmList[0];
            }
            // Volume is applied on every hand-out, which also brings back a source that
            // StopAllAudio silenced.
            audioSource.volume = _volumeBgm;
            return audioSource;
        }

        private AudioSource GetBgmSource(string name)
        {
            foreach (var bgm in _audioBgmList)
            {
                var clip = bgm.clip;
                if (clip != null && clip.name == name)
                {
                    return bgm;
                }
            }
            return SpawnAudioSource();
        }

        private AudioSource GetSoundSource(string name)
        {
            AudioSource audioSource = null;
            for (int i = 0; i < _audioSourceList.Count; i++)
            {
                if (!_audioSourceList[i].isPlaying)
                {
                    audioSource = _audioSourceList[i];
                    break;
                }
            }
            // When every source is busy, the new one joins the list permanently, so the pool grows
            // to the largest number of effects played at once.
            if (audioSource == null)
            {
                audioSource = SpawnAudioSource();
                _audioSourceList.Add(audioSource);
            }
            audioSource.volume = _volumeSound;
            return audioSource;
        }
        
        private AudioClip GetAudioClip(string name)
        {
            if (_audioClipDic.ContainsKey(name))
            {
                return _audioClipDic[name];
            }
            Debug.LogError("GetAudioClip name is null" + name);
            // An unknown name logs an error and gets a newly created one-sample clip, so this
            // branch never returns null.
            return AudioClip.Create(string.Empty , 1, 1, 1, false);
        }

        /// <summary>
        /// Silences sound by setting volume to zero: the sources keep playing and the Speci pool is
        /// untouched. GetBgmSource, GetSoundSource or SetAllVolume bring the volume back.
        /// </summary>
        public void StopAllAudio()
        {
            foreach (var bgm in _audioBgmList)
            {
                bgm.volume = 0;
            }
            foreach (var source in _audioSourceList)
            {
                source.volume = 0;
            }
        }

        /// <summary>
        /// 设置总音量 
        /// </summary>
        public void SetAllVolume(float bgm, float sound)
        {
            // The stored values apply to sources handed out later. The loops also update existing
            // music and effect sources now, but not the Speci pool.
            _volumeBgm = bgm;
            _volumeSound = sound;
            foreach (var item in _audioBgmList)
            {
                item.volume = bgm;
            }
            foreach (var item in _audioSourceList)
            {
                item.volume = sound;
            }
        }
        
        /// <summary>
        /// Does nothing unless a PlaySpeciSound call has already created a pooled source for this
        /// name.
        /// </summary>
        public void PlayPitch(string name, float pitch, float delay=0f)
        {
            if (!GameGlobalData.GameSettingPrefas.IsMusic)
            {
            }
            else
            {
                AudioSource source = null;
                if (_speciAudioPool.TryGetValue(name,out source))
                {
                    // A new object holds one source with the pooled source's volume and pitch and
                    // the clip of that name.
                    GameObject go = new GameObject(name);
                    // The temporary object is destroyed delay+2 seconds after it is created, and
                    // its playback ends at that point.
                    UnityEngine.GameObject.Destroy(go,delay+2);
                    AudioSource copy = go.AddComponent<AudioSource>();
                    copy.clip = GetAudioClip(name);
                    copy.volume = source.volume;
                    copy.pitch = source.pitch;
                    source = copy;
                    // The multiplier applies on top of the pooled pitch: a pooled pitch of 1.2
                    // with pitch 1.5 plays at 1.8.
                    source.pitch *= pitch;
                    if(delay > 0f)
                    {
                        source.PlayDelayed(delay);
                    }
                    else
                    {
                        source.Play();
                    }
                }
            }
        }
	}

}
