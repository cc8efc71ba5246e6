/*
 * Base for the cup and table triggers. It reacts to colliders whose name contains objGoal's name,
 * skips them on a server instance, passes each new object to SendMessage and calls OutSendMessage
 * on exit. Start looks up an optional Success child before calling DynamicInfo. ShowSuccess
 * flashes that child for one real-time second and plays a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomTrigger_Event : MonoBehaviour
{
    [SerializeField]
    protected GameObject objGoal;
    protected int nTmpId = -1;

    private GameObject objSuccess;

    private void Start()
    {
        Transform traObj = transform.Find("Success");

        if (traObj != null)
        {
            objSuccess = traObj.gameObject;
        }
        else
        {
            objSuccess = null;
        }

        DynamicInfo();
    }

    public void ShowSuccess()
    {
        if (objSuccess != null)
        {
            StartCoroutine(aniSuccess());
        }
    }

    IEnumerator aniSuccess()
    {
        objSuccess.SetActive(true);
        GameMgr.GetInstance().PlayEffect2(SoundEffect.Complete);

        yield return new WaitForSecondsRealtime(1f);
        objSuccess.SetActive(false);
    }

    protected virtual void DynamicInfo()
    {

    }

    protected virtual void SendMessage(GameObject obj)
    {

    }

    protected virtual void OutSendMessage(GameObject obj)
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.name.Contains(objGoal.name))
        {
            if (VRConfig.isServer == true)
            {
                return;
            }

            // Re-entry by the same object is ignored until an exit resets nTmpId to -1; a
            // different matching object goes through and replaces the id.
            if (nTmpId == -1 || nTmpId != other.gameObject.GetInstanceID())
            {
                nTmpId = other.gameObject.GetInstanceID();
                Debug.Log("call TriggerEnter : " + nTmpId + ", other name : " + other.name);
                SendMessage(other.gameObject);
            }

        }
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        // Any matching object that leaves clears the id, whichever object set it.
        if (nTmpId != -1 && other.name.Contains(objGoal.name))
        {
            Debug.Log("call TriggerExit : " + nTmpId);
            nTmpId = -1;
            OutSendMessage(other.gameObject);
        }
    }
}
