/*
 * Hides the spoon's effect when it is picked up and shows it again on release, but only while its
 * event is active.
 */
using UnityEngine;

public class Spoon_Renew : ThrowObject_Renew
{
    [SerializeField]
    private MugCup_Renew arrCups;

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
