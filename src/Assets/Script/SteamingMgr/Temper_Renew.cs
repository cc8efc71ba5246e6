/*
 * Outside Silsip mode, picking up or releasing the Temper does nothing. In Silsip it sets or
 * clears the PickTemper flag. In an active event it also advances or reverses the PorterFilter
 * hint, and hides the effect on pickup.
 */
using UnityEngine;

public class Temper_Renew : ThrowObject_Renew
{
    public override void AttachEffect()
    {
        if(VRConfig.gamemode != (int)Game_Mode.Silsip)
        {
            return;
        }

        GameMgr.GetInstance().AddState(PorterFilterState.PickTemper);

        if (bActiveEvent)
        {
            HideEffect();
            GameMgr.GetInstance().GetHintObject(ObjectInfo.PorterFilter).DynamicEffect();

        }
    }

    public override void DetachEffect()
    {
        if (VRConfig.gamemode != (int)Game_Mode.Silsip)
        {
            return;
        }
        GameMgr.GetInstance().RemoveState(PorterFilterState.PickTemper);

        if (bActiveEvent)
        {
            GameMgr.GetInstance().GetHintObject(ObjectInfo.PorterFilter).DeDynamicEffect();
        }
    }
}
