/*
 * Places espresso cups on the tray. Objects whose name contains "EspresoShotCup" go to the tray's
 * lstEspShotCup and all others go to lstEspCup, with at most two of each. An accepted object is
 * released, made non-grabbable and kinematic, loses its collider after a short delay, and is moved
 * onto the next fixed slot.
 */
using Oculus.Interaction;
using UnityEngine;

public class ExamTrayTrigger_Esp : CustomTrigger_Event
{
    [SerializeField]
    Transform[] tranPos;
    [SerializeField]
    ExamTrayTrigger_Esp otherEsp;
    const int MAX_TRAY_CUPS = 2;

    int nTrayInEsp;
    int nTrayInCup;

    ExamTray tray;

    protected override void DynamicInfo()
    {
        tray = GetComponent<ExamTray>();
    }

    protected override void SendMessage(GameObject obj)
    {
        // The limit is checked against the list for the object's own kind, so a third shot cup is
        // refused even if only one espresso cup is on the tray.
        if ((obj.name.Contains("EspresoShotCup") ? tray.lstEspShotCup : tray.lstEspCup).Count >= MAX_TRAY_CUPS)
            return;
        ThrowObject_Renew throwObject = obj.GetComponent<ThrowObject_Renew>();
        if (throwObject != null)
        {
            throwObject.TrayDelivery();
            throwObject.DetachObject();

            Collider objCollider = obj.GetComponent<Collider>();
            Rigidbody objRigidbody = obj.GetComponent<Rigidbody>();
            if (throwObject.grabbable)
            {
                throwObject.grabbable.enabled = false;
                RigidbodyKinematicLocker locker = obj.GetComponent<RigidbodyKinematicLocker>();
                if(locker != null)
                {
                    Destroy(locker);
                }
            }

            if (objCollider != null)
            {
                // The delayed Destroy removes the collider half a second later, not at once.
                Destroy(objCollider, 0.5f);
            }
            if (objRigidbody != null)
            {
                // Physics does not move kinematic bodies, so the cup stays on its slot.
                objRigidbody.isKinematic = true;
            }
        }

        // FIXED POSITION
        if (obj.name.Contains("EspresoShotCup"))
        {
            // Both kinds take their slot from the shared counter nTrayInEsp, so slots fill in
            // arrival order. Two cups of each kind means tranPos needs four entries.
            obj.transform.position = tranPos[nTrayInEsp].position;
            obj.transform.rotation = tranPos[nTrayInEsp].rotation;

            nTrayInEsp++;
            tray.lstEspShotCup.Add(obj);
        }
        else
        {
            obj.transform.position = tranPos[nTrayInEsp].position;
            obj.transform.rotation = tranPos[nTrayInEsp].rotation;

            nTrayInEsp++;
            tray.lstEspCup.Add(obj);
        }
        nTrayInCup++;
    }

    protected override void OnTriggerExit(Collider other)
    {
    }
}
