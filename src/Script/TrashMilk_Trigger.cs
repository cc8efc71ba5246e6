/*
 * Destroys every object handed to the trigger's entry handler.
 */
using UnityEngine;

public class TrashMilk_Trigger : CustomTrigger_Event
{
    protected override void SendMessage(GameObject obj)
    {
        Destroy(obj);
    }
}
