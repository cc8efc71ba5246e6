/*
 * Plays one clip from audioClip by index on this object's AudioSource. Any clip already playing is
 * stopped, so each call restarts playback once without looping.
 */
using UnityEngine;

public class AniSoundPlay : MonoBehaviour
{
    AudioSource asound;

    [SerializeField] AudioClip[] audioClip;

    private void Start()
    {
        asound = GetComponent<AudioSource>();
    }

    public void PlaySound(int idx)
    {
        
        if (asound.isPlaying)
        {
            asound.Stop();
        }
        asound.loop = false;
        asound.clip = audioClip[idx];
        asound.Play();
    }
}
