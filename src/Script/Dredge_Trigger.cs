/*
 * Fills the parent mug with caramel dredge when this trigger's goal object is named exactly
 * CollDredge_Caramel, and with mocha dredge for any other goal.
 */
using UnityEngine;

public class Dredge_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private MugCup_Renew parentCup;

    protected override void SendMessage(GameObject obj)
    {
        if (objGoal.name.Equals("CollDredge_Caramel"))
        {
            parentCup.FillCaramelDredge();
        }
        else
        {
            parentCup.FillMochaDredge();
        }
    }
}
