/*
 * ThrowObject_Renew subtype that adds no behaviour of its own.
 */
using UnityEngine;

public class ThrowObject_Button : ThrowObject_Renew
{
 
}
