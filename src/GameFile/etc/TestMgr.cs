/*
 * Debug helper: pressing Space makes every listed hand-grab interactor force-release what it
 * holds.
 */
using UnityEngine;
using Oculus.Interaction;
using Oculus.Interaction.HandGrab;

public class TestMgr : MonoBehaviour
{
    public HandGrabInteractor[] hands;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)) {
            foreach (var hand in hands) {
                hand.ForceRelease();
            }
        }
    }
}
