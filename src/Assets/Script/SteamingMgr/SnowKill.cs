/*
 * Deactivates every GameObject that this object's particles collide with.
 */
using UnityEngine;

public class SnowKill : MonoBehaviour
{
    private void OnParticleCollision(GameObject other)
    {
        other.SetActive(false);
    }
}
