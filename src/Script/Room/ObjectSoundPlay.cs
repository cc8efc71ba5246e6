/*
 * Plays the configured effect, Get by default, through GameMgr.PlayEffect2 when OnPickSound runs.
 */
using UnityEngine;

public class ObjectSoundPlay : MonoBehaviour
{
    [SerializeField] SoundEffect effect = SoundEffect.Get;

    public void OnPickSound()
    {
        GameMgr.GetInstance().PlayEffect2(effect);
    }

}
