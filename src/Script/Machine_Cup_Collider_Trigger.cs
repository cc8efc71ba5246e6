/*
 * Adds nothing to CustomTrigger_Event, so a collider using it gets the base trigger behaviour
 * under its own type name.
 */
using UnityEngine;

public class Machine_Cup_Collider_Trigger : CustomTrigger_Event
{
}
