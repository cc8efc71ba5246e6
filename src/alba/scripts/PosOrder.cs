/*
 * MonoBehaviour with a coffee-order handler and trigger enter/exit handlers, all with empty
 * bodies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PosOrder : MonoBehaviour
{
    private void Order_Coffee(int type)
    {
    }

    private void OnTriggerEnter(Collider other)
    {

    }

    private void OnTriggerExit(Collider other)
    {

    }


}
