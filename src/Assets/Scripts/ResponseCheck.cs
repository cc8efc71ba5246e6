/*
 * Respawns a throwable prefab at this spawner when its current instance leaves the trigger, up to
 * a set count, and only in Game mode.
 */
using UnityEngine;

//오브젝트 리스폰할 때 카운트 달아주는 스크립트
//리스폰카운트를 조절할 수 있고 MAX를 넘기면 리스폰되지않습니다.

public class ResponseCheck : MonoBehaviour
{
    [SerializeField]
    private GameObject instanceObj;
    [SerializeField]
    private GameObject pfbModel;
    [SerializeField]
    private Transform tranParent;
    /// <summary>
    /// Starts at 1 to count the object already placed; with MAX_RESPONSE_CNT 3, two respawns
    /// happen.
    /// </summary>
    private int nCurrentCnt = 1;
    public int MAX_RESPONSE_CNT;
    private bool isRespawn = false;

    // Start is called before the first frame update
    void Start()
    {
        if (VRConfig.gamemode != (int)Game_Mode.Game)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<ThrowObject_Renew>() != null)
        {
            // Re-entering with the tracked instance cancels a pending respawn, so returning the
            // object within two seconds keeps it from being replaced.
            if (instanceObj.GetInstanceID() == other.gameObject.GetInstanceID())
            {
                CancelRespawn();
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.name.Contains(pfbModel.name))
        {
            if (other.GetComponent<ThrowObject_Renew>() != null)
            {
                if (instanceObj == null || instanceObj.GetInstanceID() == other.gameObject.GetInstanceID())
                {
                    Invoke("InitRespawn", 2f);
                }
            }
        }
    }

    public void CancelRespawn()
    {
        CancelInvoke("InitRespawn");
    }

    public void InitRespawn()
    {
        if (isRespawn || nCurrentCnt >= MAX_RESPONSE_CNT)
        {
            return;
        }

        // isRespawn blocks another spawn until ShowRespawn runs a second later; the clone is
        // renamed to the prefab name and becomes the tracked instance.
        isRespawn = true;
        nCurrentCnt++;
        GameObject go = Instantiate(pfbModel, this.transform.position, this.transform.rotation);
        go.transform.SetParent(tranParent);
        go.name = pfbModel.name;
        instanceObj = go;
        Invoke("ShowRespawn", 1.0f);
    }

    public void ShowRespawn()
    {
        isRespawn = false;
        instanceObj.SetActive(true);
    }
}
