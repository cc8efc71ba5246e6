/*
 * Holds a parent object reference that the cup triggers read from each spill object they catch.
 */
using UnityEngine;

public class SpillInfo : MonoBehaviour
{
    [HideInInspector]
    public GameObject objParent;
}
