/*
 * Registers the first cup under the syrup pump and keeps it until any exit, which clears the slot
 * even if a different object left.
 */
using UnityEngine;

public class SyrupPump_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private PumpHandle_Renew pump;

    protected override void SendMessage(GameObject obj)
    {
        if(pump.GetInCup() == null)
        {
            pump.SetInCup(obj);
        }
    }

    protected override void OutSendMessage(GameObject obj)
    {
        if(pump.GetInCup() != null)
        {
            pump.SetInCup(null);
        }
    }
}
