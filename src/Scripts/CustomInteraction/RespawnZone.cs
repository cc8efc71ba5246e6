using UnityEngine;

public class RespawnZone : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;
        other.gameObject.SendMessage("Reposit", SendMessageOptions.DontRequireReceiver);
    }
}
