/*
 * Plays the handle's animation on every attach and, when a Hangju object has been registered
 * through SetInHangju, makes it show its bubble and calls ShowSuccess. While the event is active,
 * attaching with a registered Hangju also finishes the event and moves the hint to that Hangju.
 */
using UnityEngine;

public class DeterPumpHandle : ThrowObject_Animation
{
    private GameObject inHangju;

    protected override void DynamicInfo()
    {
        base.DynamicInfo();
    }

    public override void AttachEffect()
    {
        if (!ani.isPlaying)
        {
            ani.Play();
        }

        if (inHangju != null)
        {
            Hangju tmpHangju = inHangju.GetComponent<Hangju>();
            // The bubble and success effect happen only while the Hangju has no bubble yet, so
            // repeated attaches don't replay them.
            if (!tmpHangju.GetBubble())
            {
                tmpHangju.ShowBubble();
                ShowSuccess();
            }
        }

        DynamicEffect();
    }

    public override void DynamicEffect()
    {
        if (bActiveEvent && inHangju != null)
        {
            FinishEvent();
            inHangju.GetComponent<Hangju>().OnHint();
        }
    }

    public void SetInHangju(GameObject obj)
    {
        inHangju = obj;
    }

    public GameObject GetInHangju()
    {
        return inHangju;
    }

    public void OutHangju()
    {
        inHangju = null;
    }
}
