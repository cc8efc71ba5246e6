// Stand-in for QuickOutline's Outline component: a highlight switched on and off with `enabled`; nothing is drawn.
using UnityEngine;

public class Outline : MonoBehaviour
{
}
