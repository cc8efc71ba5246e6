/*
 * Takes spill objects caught by the cup's trigger and, outside Study mode, feeds them as powder,
 * milk or espresso to the CappuchinoCup_Renew found three parents up.
 */
using UnityEngine;

public class CappuCup_Renew_Trigger : CustomTrigger_Event
{
    CappuchinoCup_Renew cup;

    private const int MAX_COLL_COUNT = 100;
    private int nLiquidCount;
    private bool isSuccess;

    protected override void DynamicInfo()
    {
        cup = transform.parent.parent.parent.GetComponent<CappuchinoCup_Renew>();
    }

    protected override void SendMessage(GameObject obj)
    {
        // The name is read before Destroy. Unity defers destruction to the end of the frame, so
        // obj.name below can still be read.
        string traname = obj.name;
        
        GameObject traParent = obj.GetComponent<SpillInfo>().objParent;
        Destroy(obj);

        Debug.Log("VRConfig gamemode : " + VRConfig.gamemode);

        if (VRConfig.gamemode == (int)Game_Mode.Study)
        {
            return;
        }

        if(traname.Contains("Spill_Powder"))
        {
            cup.FillDredge();
            return;
        }
        if(obj.name.Contains("Spill_Milk"))
        {
            if (nLiquidCount >= MAX_COLL_COUNT)
            {
                return;
            }

            // Milk counts up to 100 hits: the 25th hit passes 0.25, and hits after the 100th are
            // ignored.
            nLiquidCount++;
            float traVal = nLiquidCount / (MAX_COLL_COUNT * 1f);
            cup.FillMilk(traVal);

            return;
        }

        if (obj.name.Contains("EspresoSpill"))
        {
            if (!cup.GetCheckState(Cappuchino_State.GetCoffee))
            {
                cup.FillEspreso_Parent(traParent);
            }

            return;
        }
    }


}
