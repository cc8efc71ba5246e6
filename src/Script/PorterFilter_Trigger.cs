/*
 * Cleans the parent porter filter whenever an object is passed to this trigger's entry handler.
 */
using UnityEngine;

public class PorterFilter_Trigger : CustomTrigger_Event
{
    private PorterFilter_Renew porterFilter;

    protected override void DynamicInfo()
    {
        porterFilter = transform.parent.GetComponent<PorterFilter_Renew>();
    }

    protected override void SendMessage(GameObject obj)
    {
        porterFilter.CleanPorter();
    }
}
