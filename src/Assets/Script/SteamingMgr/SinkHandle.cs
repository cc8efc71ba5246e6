/*
 * Runs a sink handle that switches a water object on and off. A grab plays the handleOn or
 * handleOff clip, chosen by whether the water is showing. In an active event, turning on hides the
 * effect and moves the hint to the Hangju object, while turning off clears all hints and re-hints
 * the handle. WaterOn and WaterOff first stop any clip still playing, then show or hide the water
 * along with its repeating water sound.
 */
using UnityEngine;

public class SinkHandle : ThrowObject_Animation
{
    [SerializeField]
    private GameObject objWater;
    private bool isWater;

    protected override void DynamicInfo()
    {
        base.DynamicInfo();
    }

    public override void AttachEffect()
    {
        isAttach = false;

        if (objWater.activeSelf == false)
        {
            ani.clip = ani.GetClip("handleOn");
            ani.Play();
            DynamicEffect();
        }
        else
        {
            ani.clip = ani.GetClip("handleOff");
            ani.Play();
            DeDynamicEffect();
        }
    }

    public override void DynamicEffect()
    {
        if (bActiveEvent)
        {
            HideEffect();
            GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.Hangju).OnHint();
        }
    }

    public override void DeDynamicEffect()
    {
        if (bActiveEvent)
        {
            GameMgr.GetInstance().nCurThema.All_HintClear();
            OnHint();
        }
    }

    public void WaterOn()
    {
        if (ani.isPlaying)
        {
            ani.Stop();
        }

        if (objWater.activeSelf == false)
        {
            objWater.SetActive(true);
            GameMgr.GetInstance().RepeatEffectOn3(SoundEffect.Water);

            // isFirst limits the success feedback to the first time water comes on during an
            // active event; later toggles only switch the water.
            if (bActiveEvent && isFirst)
            {
                isFirst = false;
                ShowSuccess();
            }
        }
    }

    public void WaterOff()
    {
        if (ani.isPlaying)
        {
            ani.Stop();
        }

        if (objWater.activeSelf == true)
        {
            GameMgr.GetInstance().RepeatEffectOff3();
            objWater.SetActive(false);
        }
    }

    public void SetWater(bool state)
    {
        objWater.SetActive(state);
        isWater = state;
    }

    bool isFirst = true;
}
