/*
 * Consumes espresso drops entering the cup's collider and, in Silsip mode or higher, fills the cup
 * from the drop's source object until the cup records GetCoffee.
 */
using UnityEngine;

public class EspCupColl_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private int MAX_COLL_COUNT = 50;

    private int nLiquidCount;

    [SerializeField]
    private EspresoCupFree_Renew cup;

    protected override void SendMessage(GameObject obj)
    {
        // Destroy takes effect at the end of the frame, so the drop's SpillInfo can still be read
        // below.
        Destroy(obj);

        GameObject objParent = obj.GetComponent<SpillInfo>().objParent;
        if (VRConfig.gamemode < (int)Game_Mode.Silsip)
        {
            return;
        }

        if (objGoal.name == "EspresoSpill" && !cup.GetCheckState(EspressoState.GetCoffee))
        {
            cup.FillEspreso_Parent(objParent);
        }
    }
}
