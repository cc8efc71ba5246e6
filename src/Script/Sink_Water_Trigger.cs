/*
 * Starts washing a dirty object under the sink water only when it has bubbles and is held.
 */
using UnityEngine;

public class Sink_Water_Trigger : CustomTrigger_Event
{
    private ThrowObject_Renew trg_obj;

    protected override void DynamicInfo()
    {
        trg_obj = GetComponent<ThrowObject_Renew>();
    }

    protected override void SendMessage(GameObject obj)
    {
        DirtyObject dObj = obj.GetComponent<DirtyObject>();

        if (dObj.GetBubble() && dObj.GetAttach())
        {
            dObj.WashWater(true);
        }
    }

    protected override void OutSendMessage(GameObject obj)
    {
        // Washing stops on every exit, whatever the bubble and hold state; the object must carry
        // DirtyObject, as on entry.
        obj.GetComponent<DirtyObject>().WashWater(false);
    }
}
