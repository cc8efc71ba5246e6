/*
 * Declares an empty component type with no fields, methods or state of its own.
 */
using UnityEngine;

public class HandTriggerEvent : MonoBehaviour
{
}
