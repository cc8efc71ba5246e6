/*
 * Registers a Hangju entering the pump's trigger with the sibling DetergentPump, and clears it on
 * exit. While the Hangju has no bubble yet, entry moves the hint from the trigger to the pump, and
 * exit moves it from the pump back to the Hangju.
 */
using UnityEngine;

public class DeterPump_Trigger : CustomTrigger_Event
{
    private DeterPumpHandle pump;
    private ThrowObject_Renew trg_obj;

    protected override void DynamicInfo()
    {
        pump = transform.parent.Find("DetergentPump").GetComponent<DeterPumpHandle>();
        trg_obj = GetComponent<ThrowObject_Renew>();
    }

    protected override void SendMessage(GameObject obj)
    {
        pump.SetInHangju(obj);

        ThemaMgr curThema = GameMgr.GetInstance().nCurThema;

        if (obj.GetComponent<Hangju>().GetBubble() == false)
        {
            curThema.GetHintObject(Washing_Info.DetPumpTrg).FinishEvent();
            curThema.GetHintObject(Washing_Info.DetPump).OnHint();
        }
    }

    protected override void OutSendMessage(GameObject obj)
    {
        pump.OutHangju();

        ThemaMgr curThema = GameMgr.GetInstance().nCurThema;

        if (obj.GetComponent<Hangju>().GetBubble() == false)
        {
            curThema.GetHintObject(Washing_Info.DetPump).FinishEvent();
            curThema.GetHintObject(Washing_Info.Hangju).OnHint();
        }
    }
}
