// Stand-in for Unity's audio: AudioSource keeps its playing state (nothing is heard; one-shots are noted in Host.OneShots), AudioClip is a named placeholder with a length.
using System;
using System.Collections.Generic;
using StandIn;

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
        public void PlayOneShot(AudioClip clip) { if (clip != null) Host.OneShots.Add(clip); }
    }
}

namespace StandIn
{
    public static partial class Host
    {
        // 들리지 않는 원샷 소리의 기록 (테스트가 듣는다)
        public static readonly List<UnityEngine.AudioClip> OneShots = new List<UnityEngine.AudioClip>();
    }
}
