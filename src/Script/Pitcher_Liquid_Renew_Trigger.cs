/*
 * Turns each milk drop reaching the liquid trigger into one fill step: the drop is destroyed and
 * the pitcher two levels up calls Fill_Milk_In_Pitcher.
 */
using UnityEngine;

public class Pitcher_Liquid_Renew_Trigger : CustomTrigger_Event
{
    private Pitcher pitcher;

    protected override void DynamicInfo()
    {
        pitcher = transform.parent.parent.GetComponent<Pitcher>();
    }

    protected override void SendMessage(GameObject obj)
    {
        Destroy(obj);

        pitcher.Fill_Milk_In_Pitcher();
    }
}
