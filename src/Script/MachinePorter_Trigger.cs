/*
 * Locks a porter filter into an espresso machine group. On entry, an object with
 * PorterFilter_Renew that is not already InMachine is passed pos and the machine type through
 * InMachine; on exit it is sent OutMachine. Above Silsip mode one filter is remembered and new
 * entries are ignored while it is set. Exits are passed on only while a filter is remembered, even
 * for another object, and the memory clears only when that filter leaves.
 */
using UnityEngine;

public class MachinePorter_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private Transform pos;

    [SerializeField]
    private MachineType machineType;

    [SerializeField]
    private PorterFilter_Renew currentPorterFilter;

    protected override void SendMessage(GameObject obj)
    {
        if (VRConfig.gamemode > (int)Game_Mode.Silsip)
        {
            if (currentPorterFilter != null)
            {
                return;
            }
            else
            {
                currentPorterFilter = obj.GetComponent<PorterFilter_Renew>();
            }
        }
        // The array holds the seat transform, then the machine type as an int.
        object[] param = { pos, (int)machineType };

        PorterFilter_Renew porter = obj.GetComponent<PorterFilter_Renew>();
        if (porter != null && !porter.GetCheckState(PorterFilterState.InMachine))
        {
            porter.InMachine(param);
        }
    }

    protected override void OutSendMessage(GameObject obj)
    {
        if (VRConfig.gamemode > (int)Game_Mode.Silsip)
        {
            if (currentPorterFilter != null)
            {
                if (currentPorterFilter.gameObject.GetInstanceID().Equals(obj.GetInstanceID()))
                {
                    currentPorterFilter = null;
                }
            }
            else
            {
                return;
            }
        }
        obj.SendMessage("OutMachine", SendMessageOptions.DontRequireReceiver);
    }
}
