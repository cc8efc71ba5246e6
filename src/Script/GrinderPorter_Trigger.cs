/*
 * Docks a porter filter in the grinder. On entry the object is sent InGrinder with pos, registered
 * as the grinder's filter, and the grinder starts filling if the filter holds no coffee. On exit
 * it is sent OutGrinder and the slot is cleared. In Silsip mode both directions are gated by the
 * theme mask, and only one filter can occupy the grinder.
 */
using UnityEngine;

public class GrinderPorter_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private Transform pos;

    private Grinder grinder;

    [SerializeField, CEnumFlags]
    private ThemaInfo_Bit triggerState;

    private void Start()
    {
        grinder = transform.parent.GetComponent<Grinder>();
    }

    public bool CheckThema()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
        {
            // The current theme number selects one bit; e.g. theme 3 gives mask 8, so the trigger
            // reacts only if bit 3 is set in triggerState. Other modes always pass.
            ThemaInfo_Bit themaInfo = ((ThemaInfo_Bit)(1 << GameMgr.GetInstance().nCurThemaNo));
            return (triggerState & themaInfo) == themaInfo;
        }
        else
        {
            return true;
        }
    }

    protected override void SendMessage(GameObject obj)
    {
        if (!CheckThema())
        {
            return;
        }
        // An occupied grinder ignores new entries.
        if (grinder.porterFilter != null)
        {
            return;
        }
        obj.SendMessage("InGrinder", pos, SendMessageOptions.DontRequireReceiver);
        PorterFilter_Renew tmpPorter = obj.GetComponent<PorterFilter_Renew>();
        if (tmpPorter != null)
        {
            grinder.porterFilter = tmpPorter;
            if (tmpPorter.GetCoffee() == 0)
            {
                grinder.FillCoffee();
            }
        }
    }

    protected override void OutSendMessage(GameObject obj)
    {
        if (!CheckThema())
        {
            return;
        }
        // When another object leaves while a filter is docked, nTmpId is pointed back at the
        // docked filter's instance id and the slot is kept.
        if (grinder.porterFilter != null && grinder.porterFilter.gameObject != obj)
        {
            nTmpId = grinder.porterFilter.gameObject.GetInstanceID();
            return;
        }
        obj.SendMessage("OutGrinder", SendMessageOptions.DontRequireReceiver);
        grinder.porterFilter = null;
    }
}
