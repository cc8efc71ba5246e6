/*
 * Component with an empty Awake, so attaching it runs no code of its own.
 */
using UnityEngine;

public class Interactive_Element_Object : MonoBehaviour
{
    void Awake()
    {
    }
}
