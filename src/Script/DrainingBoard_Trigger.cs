/*
 * Accepts clean dishes placed on a draining board, on clients only. A clean object whose name
 * contains Dirty_Cup takes a cup seat and any other clean object takes a dish seat, if the board
 * reports one free. A coroutine waits on the Washing theme and then destroys the object, after
 * which the stored board callback places the matching piece on the board. Hints move from the
 * draining board to the Hangju.
 */
using System.Collections;
using UnityEngine;

public class DrainingBoard_Trigger : CustomTrigger_Event
{
    private ThrowObject_Renew parent;
    #region Pick
    private delegate void callback();

    [SerializeField]
    private DrainingBoard dBoard;

    private callback cbAfterDestroy;
    #endregion

    protected override void DynamicInfo()
    {
        parent = transform.parent.GetComponent<ThrowObject_Renew>();
    }

    protected override void SendMessage(GameObject obj)
    {
        // Servers skip all of this, so seats and hints change only on clients.
        if (VRConfig.isServer)
        {
            return;
        }

        DirtyObject dObj = obj.GetComponent<DirtyObject>();
        // Dirty objects are ignored; only clean ones can be placed.
        if (!dObj.GetDirty())
        {
            if (dObj.name.Contains("Dirty_Cup"))
            {
                if (dBoard.GetSeat(CleanObjectType.Cup))
                {
                    // The callback stays in this one shared field until DestroyObj runs it and
                    // clears it.
                    cbAfterDestroy = dBoard.CupOnBoard;
                    StartCoroutine(DestroyObj(obj));
                    ((Washing)GameMgr.GetInstance().nCurThema).SetFirstDraining();
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.DrainingBoard).FinishEvent();
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.Hangju).OnHint();
                }
            }
            else
            {
                if (dBoard.GetSeat(CleanObjectType.Dish))
                {
                    cbAfterDestroy = dBoard.DishOnBoard;
                    StartCoroutine(DestroyObj(obj));

                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.DrainingBoard).FinishEvent();
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.Hangju).OnHint();
                }
            }
        }
    }

    private IEnumerator DestroyObj(GameObject obj)
    {
        // WaitUntil polls Destroy_RandomPick once per frame and continues when it returns true.
        yield return new WaitUntil(() => ((Washing)GameMgr.GetInstance().nCurThema).Destroy_RandomPick());
        DirtyObject destroyObj = obj.GetComponent<DirtyObject>();
        destroyObj.DetachObject();

        // The object is hidden at once and destroyed 0.2 seconds of scaled time later.
        destroyObj.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        Destroy(destroyObj.gameObject);

        cbAfterDestroy();
        cbAfterDestroy = null;
        // nTmpId goes back to -1 once the board has been updated.
        nTmpId = -1;
    }
}
