// Stand-in for Unity's animation: Animator keeps its parameters, Animation its playing state; no clip plays (no art).
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip() { }
        public AnimationClip(string name, float lengthSeconds) { this.name = name; length = lengthSeconds; }
    }

    // Play는 clip이 길이만큼 흐를 동안 재생 중으로 남는다
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public AnimationClip[] clips = new AnimationClip[0];
        [NonSerialized] AnimationClip playingClip;
        [NonSerialized] float startedAt;

        public bool isPlaying
        {
            get { return playingClip != null && isActiveAndEnabled && Time.time - startedAt < playingClip.length; }
        }

        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in clips) if (c != null && c.name == name) return c;
            return clip != null && clip.name == name ? clip : null;
        }

        public bool Play()
        {
            if (clip == null) return false;
            playingClip = clip;
            startedAt = Time.time;
            return true;
        }
        public void Stop() { playingClip = null; }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] internal AnimationClip currentClip = new AnimationClip();
        [NonSerialized] internal float normalizedTime;

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int i ? i : 0; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool b && b; }

        /// <summary>
        /// The layerIndex argument is ignored in this stub and normalizedTime is only the value
        /// held in the field, whereas Unity reports the progress of the current state on the given
        /// layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { normalizedTime = normalizedTime }; }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new[] { new AnimatorClipInfo { clip = currentClip } }; }
    }
}

namespace UnityEngine.Animations
{
    // src imports this namespace but uses nothing from it
    internal static class NamespaceMarker { }
}
