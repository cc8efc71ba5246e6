/*
 * Snaps up to four cups onto fixed slot transforms in arrival order and records each one in the
 * ExamTray's lstCup. A cup carrying ThrowObject_Renew is first released from its holder and glued.
 */
using UnityEngine;

public class ExamTrayTrigger : CustomTrigger_Event
{
    [SerializeField]
    Transform[] tranPos;
    const int MAX_TRAY_CUPS = 4;

    int nTrayInCup;

    ExamTray tray;

    protected override void DynamicInfo()
    {
        tray = GetComponent<ExamTray>();
    }

    protected override void SendMessage(GameObject obj)
    {
        // nTrayInCup picks the slot and never goes down, so tranPos needs at least MAX_TRAY_CUPS
        // entries. Objects without ThrowObject_Renew are still placed and counted.
        if (nTrayInCup >= MAX_TRAY_CUPS)
            return;
        ThrowObject_Renew throwObject = obj.GetComponent<ThrowObject_Renew>();
        if (throwObject != null)
        {
            throwObject.TrayDelivery();
            throwObject.DetachObject();

            throwObject.GlueComponent(true);
        }

        // FIXED POSITION
        obj.transform.position = tranPos[nTrayInCup].position;
        obj.transform.rotation = tranPos[nTrayInCup].rotation;

        nTrayInCup++;
        tray.lstCup.Add(obj);
    }

    protected override void OnTriggerExit(Collider other)
    {
    }
}
