/*
 * Counts entries while the pitcher is filled. On the first exit after at least two counted
 * entries, it reports a successful nozzle clean. isSuccess is never reset here, so later entries
 * and exits do nothing.
 */
using UnityEngine;

public class NozzleColl_Trigger : CustomTrigger_Event
{
    [SerializeField]
    private Pitcher pitcher;

    private SteamNozzle nozzle;

    private bool isSuccess;
    private int nClearCnt;

    protected override void DynamicInfo()
    {
        nozzle = transform.parent.GetComponent<SteamNozzle>();
    }

    protected override void SendMessage(GameObject obj)
    {
        if (pitcher.isFill && !isSuccess)
        {
            nClearCnt++;
        }
    }
    protected override void OutSendMessage(GameObject obj)
    {
        if (!isSuccess && nClearCnt >= 2)
        {
            isSuccess = true;
            nozzle.SuccessClean();
            nClearCnt = 0;
        }
    }
}
