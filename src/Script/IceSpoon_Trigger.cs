/*
 * Records the last object that entered so GetInTrigger can report whether something is inside; any
 * exit clears it, even when a different object leaves.
 */
using UnityEngine;

public class IceSpoon_Trigger : CustomTrigger_Event
{
    private GameObject objInCup;

    protected override void SendMessage(GameObject obj)
    {
        objInCup = obj;
    }

    protected override void OutSendMessage(GameObject obj)
    {
        objInCup = null;
    }

    public bool GetInTrigger()
    {
        if (objInCup == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
