/*
 * Counts cleaning contacts on the table. After nine counted contacts made while the PorterFilter
 * allows cleaning, it shows success, reports the result and finishes the sponge and table hints.
 */
using UnityEngine;

public class CleanTable_Trigger : CustomTrigger_Event
{
    private ThrowObject_Renew parent;

    [SerializeField]
    private PorterFilter_Renew porterfilter;

    private const int MAX_CLEAN_COUNT = 9;
    private int nCurrentCleanCount;

    protected override void DynamicInfo()
    {
        parent = transform.parent.GetComponent<ThrowObject_Renew>();
    }

    protected override void SendMessage(GameObject obj)
    {
        // Contacts on a server instance are ignored here; ServerToTrigger is public and can be
        // called directly.
        if (VRConfig.isServer == true)
        {
            return;
        }
        ServerToTrigger();
    }

    public void ServerToTrigger()
    {
        // Once the count reaches nine, every later call returns early, so completion runs only
        // once.
        if (nCurrentCleanCount >= MAX_CLEAN_COUNT)
        {
            return;
        }

        if (porterfilter.GetCanClean() == true)
        {
            nCurrentCleanCount++;

            if(nCurrentCleanCount == MAX_CLEAN_COUNT)
            {
                Debug.Log("Max Clean");
                parent.ShowSuccess();
                GameMgr.GetInstance().Result();

                var curThema = GameMgr.GetInstance().nCurThema;
                curThema.GetHintObject(CleanUp_Info.Sponge_Porter).FinishEvent();
                curThema.GetHintObject(CleanUp_Info.CleanTable).FinishEvent();
            }
        }
    }
}
