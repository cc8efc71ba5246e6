/*
 * Milk carton that pours milk through the liquid base class and plays the carton sound while
 * pouring. Picking it up or putting it down only counts in Silsip mode, where it toggles the
 * PickMilk state on GameMgr and passes the hint update on to the steam pitcher.
 */
using UnityEngine;

public class Milk_Renew : ThrowObject_Liquid
{
    protected override void DynamicInfo()
    {
        SettingType(LiquidType.Milk);
        InitLiquid();
    }

    protected override void PlayLiquidSound()
    {
        GameMgr.GetInstance().PlayMilkBox();
    }

    protected override void StopLiquidSound()
    {
        GameMgr.GetInstance().StopMilkBox();
    }

    /// <summary>
    /// PickMilk is set on GameMgr rather than on this object, so the pitcher can read it when its
    /// DynamicEffect runs.
    /// </summary>
    public override void AttachEffect()
    {
        if (VRConfig.gamemode != (int)Game_Mode.Silsip) 
            return;

        GameMgr.GetInstance().AddState(PitcherState.PickMilk);

        if (bActiveEvent)
        {
            HideEffect();
            DynamicEffect();
        }
    }

    public override void DynamicEffect()
    {
        GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();
    }

    /// <summary>
    /// The state is cleared before the pitcher's DeDynamicEffect runs, so the pitcher sees the milk
    /// as put down.
    /// </summary>
    public override void DetachEffect()
    {
        if (VRConfig.gamemode != (int)Game_Mode.Silsip) 
            return;

        GameMgr.GetInstance().RemoveState(PitcherState.PickMilk);

        if (bActiveEvent)
        {
            FinishEvent();
            DeDynamicEffect();
        }
    }

    public override void DeDynamicEffect()
    {
        GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DeDynamicEffect();
    }

}
