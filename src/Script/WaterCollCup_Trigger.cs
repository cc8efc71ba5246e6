/*
 * While the parent water handle reports water, entering objects are sent FillState true and
 * leaving objects FillState false. With no water, neither message is sent, so a cup leaving after
 * the water stops gets no false.
 */
using UnityEngine;

public class WaterCollCup_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private WaterHandle_Renew parentHandle;

    protected override void SendMessage(GameObject obj)
    {
        if (parentHandle.GetWater())
        {
            obj.SendMessage("FillState", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected override void OutSendMessage(GameObject obj)
    {
        if (parentHandle.GetWater())
        {
            obj.SendMessage("FillState", false, SendMessageOptions.DontRequireReceiver);
        }
    }
}
