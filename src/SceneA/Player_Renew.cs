/*
 * Singleton-style holder of a tracking-origin transform, found lazily in the scene on first access
 * and cached, with null returned when no instance exists.
 */
using UnityEngine;

public class Player_Renew : MonoBehaviour
{
    public Transform trackingOriginTransform;
    private static Player_Renew _instance;
    public static Player_Renew instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Player_Renew>();
            }
            return _instance;
        }
    }
}
