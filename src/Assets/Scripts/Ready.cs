/*
 * Plays the countdown sounds and, when the countdown ends, starts play and hides the countdown
 * object.
 */
using UnityEngine;

public class Ready : MonoBehaviour
{
    public enum ReadyStates
    {
        /// <summary>
        /// Starting at 24 makes Ready through Start cast to SoundEffect values 24 to 28.
        /// </summary>
        Ready = 24,
        Three,
        Two,
        One,
        Start
    }
    
    public void PlaySound(ReadyStates state)
    {
        if(!GameMgr.GetInstance().isResult)
        {
            GameMgr.GetInstance().PlayOntShotSound((SoundEffect)state);
        }

    }

    // 게임 시작 함수 (Invoke)
    public void ChangeVolume(float volume)
    {
        VRConfig.isPlay = true;
        GameMgr.GetInstance().ChangeVolume(volume);
        gameObject.SetActive(false);
    }
}
