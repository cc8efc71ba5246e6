// Stand-in for Unity's audio: AudioSource keeps its playing state (nothing is heard), AudioClip is a named placeholder with a length.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        readonly float _length;
        public AudioClip(string name, float lengthSeconds) { this.name = name; _length = lengthSeconds; }
        public float length { get { return _length; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, ignoreListenerPause;
        public float volume = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;

        // 소리는 시간 배율과 무관하게 흐른다 (unscaled)
        public bool isPlaying
        {
            get { return playing && clip != null && isActiveAndEnabled && (loop || Time.unscaledTime - startedAt < clip.length); }
        }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            playing = true;
            startedAt = Time.unscaledTime;
        }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}
