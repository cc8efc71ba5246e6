/*
 * Adds a UIElement_Oculus component to its own GameObject as soon as it wakes.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactive_Element : MonoBehaviour
{
    private void Awake()
    {
        gameObject.AddComponent<UIElement_Oculus>();
    }
}
