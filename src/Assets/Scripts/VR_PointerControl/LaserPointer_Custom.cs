/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LaserPointer_Custom : MonoBehaviour {
}
