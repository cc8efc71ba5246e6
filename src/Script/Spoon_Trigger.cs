/*
 * Stirs the syrup in the assigned mug each time the spoon trigger is entered.
 */
using UnityEngine;

public class Spoon_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private MugCup_Renew cup;

    protected override void SendMessage(GameObject obj)
    {
        cup.ShakeSyrup();
    }
}
