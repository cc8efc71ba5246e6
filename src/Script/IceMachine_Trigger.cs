/*
 * Sends FillIce to each object handed in on entry; the exit override does nothing.
 */
using UnityEngine;

public class IceMachine_Trigger : CustomTrigger_Event
{
    protected override void SendMessage(GameObject obj)
    {
        obj.SendMessage("FillIce", SendMessageOptions.DontRequireReceiver);
    }

    protected override void OutSendMessage(GameObject obj)
    {
        return;
    }
}
