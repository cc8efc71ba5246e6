/*
 * Asks any object entering this trigger to run Reposit, ignoring objects without one.
 */
using UnityEngine;

public class RespawnZone : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        other.gameObject.SendMessage("Reposit", SendMessageOptions.DontRequireReceiver);
    }
}
