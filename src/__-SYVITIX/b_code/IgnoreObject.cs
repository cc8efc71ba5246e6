/*
 * Component whose Start and Update are both empty, so it runs no code.
 */
using UnityEngine;

public class IgnoreObject : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
