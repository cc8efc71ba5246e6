/*
 * Turns spill objects caught by a cup's trigger into milk, espresso or ice fills on the cup two
 * parents up, in Silsip mode and above.
 */
using UnityEngine;

public class CupColl_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private int MAX_COLL_COUNT = 50;
    private int nLiquidCount;

    protected override void SendMessage(GameObject obj)
    {
        Destroy(obj);

        GameObject parentObj = obj.GetComponent<SpillInfo>().objParent;


        // Modes below Silsip still destroy the spill but fill nothing.
        if (VRConfig.gamemode < (int)Game_Mode.Silsip)
        {
            return;
        }

        if (nLiquidCount >= MAX_COLL_COUNT)
        {
            return;
        }

        // All spill types share one counter, so espresso and ice also stop after MAX_COLL_COUNT
        // hits. With the default of 50, the 10th hit gives 0.2.
        nLiquidCount++;

        float fValue = nLiquidCount / (MAX_COLL_COUNT * 1f);

        switch (objGoal.name)
        {
            case "Spill_Milk":
                gameObject.transform.parent.parent.GetComponent<MugCup_Renew>().FillMilk(fValue);
                break;
            case "EspresoSpill":
                MugCup_Renew traMug = transform.parent.parent.GetComponent<MugCup_Renew>();

                if (traMug != null)
                {
                    traMug.FillEspreso_Parent(parentObj);
                }
                else
                {
                    transform.parent.parent.GetComponent<IceCup>().FillEspreso_Parent(parentObj);
                }
                break;
            case "Spill_Icecube":
                transform.parent.parent.GetComponent <IceCup>().FillIce();
                break;
        }
    }
}
