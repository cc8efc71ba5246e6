/*
 * Forwards trigger enter and exit events on this child collider to the Guest on its direct parent,
 * found at Start.
 */
using UnityEngine;

public class GuestBodyCollider : MonoBehaviour
{
    private Guest parent;
    void Start()
    {
        parent = transform.parent.GetComponent<Guest>();
    }

    void OnTriggerEnter(Collider other)
    {
        parent.OnBodyTriggerEnter(other);
    }

    private void OnTriggerExit(Collider other)
    {
        parent.OnBodyTriggerExit(other);
    }
}
