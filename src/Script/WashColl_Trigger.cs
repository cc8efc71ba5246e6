/*
 * On entry, calls the parent dirty object's TouchHangju if the entering object's Hangju shows its
 * bubble; the entering object must carry a Hangju.
 */
using UnityEngine;

public class WashColl_Trigger : CustomTrigger_Event
{
    private DirtyObject objParent;

    private void Start()
    {
        objParent = transform.parent.gameObject.GetComponent<DirtyObject>();
    }

    protected override void SendMessage(GameObject obj)
    {
        Hangju tmpHangju = obj.GetComponent<Hangju>();

        if (tmpHangju.GetBubble())
        {
            objParent.TouchHangju();
        }
    }
}
