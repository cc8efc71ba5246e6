/*
 * Sends EmptyCoffee to objects knocked against it. In Silsip mode this happens only when the
 * current theme's bit, 1 shifted left by nCurThemaNo, is set in triggerState; in other modes the
 * message always goes out.
 */
using UnityEngine;

public class Knock_Trigger : CustomTrigger_Event
{
    [SerializeField, CEnumFlags]
    private ThemaInfo_Bit triggerState;

    public bool CheckThema()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
        {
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

        obj.SendMessage("EmptyCoffee", SendMessageOptions.DontRequireReceiver);
    }
}
