/*
 * Defines a drizzle object that hides its effect while held and shows it again on release, but
 * only while bActiveEvent is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class Drizzle : ThrowObject_Renew
{
    public override void AttachEffect()
    {
        DynamicEffect();
    }

    public override void DynamicEffect()
    {
        if (bActiveEvent)
        {
            HideEffect();
        }
    }

    public override void DetachEffect()
    {
        if (bActiveEvent)
        {
            ShowEffect();
        }
    }
}
