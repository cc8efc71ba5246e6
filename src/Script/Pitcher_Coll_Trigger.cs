/*
 * Tracks the pitcher placed under the steam nozzle. Entry marks the pitcher as in the nozzle with
 * a reset bubble count, adds InPitcher to the nozzle and Pitcher_in_Nozzle to the global state,
 * updates the Silsip hints and starts steaming if the lever is already on. Exit hides the bubble,
 * takes the pitcher out, clears the global state and stops steaming. Outside Study mode it first
 * calls FailSteaming when the Nozzle_Up/Test_LevelClean and Lever_On checks pass and NozzleDensity
 * is absent.
 */
using UnityEngine;

public class Pitcher_Coll_Trigger : CustomTrigger_Event
{
    private Pitcher pitcher;

    [SerializeField]
    private SteamNozzle nozzle;

    [SerializeField]
    private Steam_Lever_Button lever;

    [SerializeField]
    private GameObject objBubble;

    protected override void DynamicInfo()
    {
        pitcher = transform.parent.GetComponent<Pitcher>();
    }

    protected override void SendMessage(GameObject obj)
    {
        pitcher.bInNozzle = true;
        pitcher.bInBubble = true;
        pitcher.nBubbleCnt = 0;

        nozzle.AddState(SteamNozzleState.InPitcher);

        GameMgr.GetInstance().AddState(PitcherState.Pitcher_in_Nozzle);
        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
        {
            GameMgr.GetInstance().GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
            GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();
        }
        // Steaming follows the lever state at the moment of entry: on gives true, off gives false.
        if (GameMgr.GetInstance().GetCheckState(PitcherState.Lever_On))
        {
            nozzle.Steaming(true);
        }
        else
        {
            nozzle.Steaming(false);
        }
    }

    protected override void OutSendMessage(GameObject obj)
    {
        SetBubble(false);
        pitcher.OutInNozzle();

        GameMgr.GetInstance().RemoveState(PitcherState.Pitcher_in_Nozzle);
        // The outer check admits Silsip and above, but only Silsip removes the steam pitcher hint
        // effect.
        if (VRConfig.gamemode >= (int)Game_Mode.Silsip)
        {
            if (VRConfig.gamemode == (int)Game_Mode.Silsip)
            {
                GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DeDynamicEffect();
            }
        }

        if (VRConfig.gamemode != (int)Game_Mode.Study)
        {
            // Both flags are OR-ed into one value for a single GetCheckState call.
            if (GameMgr.GetInstance().GetCheckState(PitcherState.Nozzle_Up | PitcherState.Test_LevelClean) && !GameMgr.GetInstance().GetCheckState(PitcherState.NozzleDensity) && GameMgr.GetInstance().GetCheckState(PitcherState.Lever_On))
            {
                GameMgr.GetInstance().FailSteaming();
            }
        }
        // Steaming is stopped on every exit, after the fail check.
        nozzle.Steaming(false);
    }
    public void SetBubble(bool state)
    {
        objBubble.SetActive(state);
    }
}
