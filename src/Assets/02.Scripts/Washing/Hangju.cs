/*
 * The sponge in the washing theme. While it is held, hints point to the detergent pump until it
 * has a bubble, then to a random pick from the Washing theme. Releasing it withdraws whichever
 * hint its bubble state selected.
 */
using UnityEngine;

public class Hangju : ThrowObject_Wash
{
    public override void OnHint()
    {
        base.OnHint();
        // Refreshes the hints for a sponge that is already held when hinting turns on.
        if (isAttach)
            DynamicEffect();
    }

    public override void AttachEffect()
    {
        DynamicEffect();
    }
    public override void DynamicEffect()
    {
        if(true == bActiveEvent)
        {
            HideEffect();
            if (false == GetBubble())
            {
                GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.DetPumpTrg).OnHint();
            }
            else
            {
                ((Washing)GameMgr.GetInstance().nCurThema).Show_RandomPick_Hint();
            }
        }
    }

    public override void DetachEffect()
    {
        DeDynamicEffect();
    }
    public override void DeDynamicEffect()
    {
        if(true == bActiveEvent)
        {
            ShowEffect();
            if (true == GetBubble())
            {
                ((Washing)GameMgr.GetInstance().nCurThema).Hide_RandomPick_Hint();
            }
            else
            {
                GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.DetPumpTrg).FinishEvent();
            }
        }
    }
}
