/*
 * Seats cups in an espresso machine. When a Cup- or Drink-tagged object that is not held enters
 * and its name contains one of the goal names, it becomes the fixed object. It then receives
 * InMachine with the matching position, the machine type, the position type and the parent
 * machine. Leaving sends OutMachine with a null machine, and so does disabling the component while
 * an object is fixed. A short enter delay blocks further entries, and SetCollider resets the
 * bookkeeping before turning the collider off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MachineCup_Trigger : MonoBehaviour
{
    /// <summary>
    /// Only reset to -1 in this class.
    /// </summary>
    protected int nTmpId = -1;
    /// <summary>
    /// Entries 0 and 1 must exist and entry 2 is optional; the index of the first name found in the
    /// entering object's name selects the seat in pos.
    /// </summary>
    public string[] arrStrGoalName;
    private GameObject objSuccess;

    [SerializeField]
    private Transform[] pos;

    [SerializeField]
    private MachineType machineType;

    [SerializeField]
    private MachineType posType;

    private EspressoMachine_Renew machine;

    public float enterTime = 0.5f;  // 진입 판정 대기 시간
    public float exitDelay = 1.0f; // 이탈 판정 대기 시간
    private bool bEnter = false;      // 오브젝트가 들어왔는지 여부
    private GameObject fixedObject; // TagObject와 일치하는 오브젝트
    private bool isProcessing = false; // bEnter 상태 변경 중인지 여부

    // 이미 감지된 오브젝트 추적
    private HashSet<GameObject> trackedObjects = new HashSet<GameObject>();

    /// <summary>
    /// Must be assigned, since SetCollider toggles it directly.
    /// </summary>
    public Collider coll;

    private void Start()
    {
        // The child named Success is optional; without it ShowSuccess does nothing.
        Transform tmp = transform.Find("Success");
        if (tmp != null)
        {
            objSuccess = tmp.gameObject;
        }
        else
        {
            objSuccess = null;
        }

        DynamicInfo();
    }

    public void SetCollider(bool state)
    {
        // Turning the collider off clears the fixed object, the entry lock and the enter flag so a
        // later enable starts fresh; turning it on leaves them unchanged.
        if (!state)
        {
            nTmpId = -1;
            fixedObject = null;
            isProcessing = false;
            bEnter = false;
        }

        coll.enabled = state;
    }

    public void ShowSuccess()
    {
        if (objSuccess != null)
            StartCoroutine(aniSuccess());
    }

    private IEnumerator aniSuccess()
    {
        objSuccess.SetActive(true);
        // WaitForSecondsRealtime keeps the marker visible for one real second even when time is
        // scaled or paused.
        GameMgr.GetInstance().PlayEffect2(SoundEffect.Complete);
        yield return new WaitForSecondsRealtime(1f);
        objSuccess.SetActive(false);
    }

    private void DynamicInfo()
    {
        machine = transform.parent.GetComponent<EspressoMachine_Renew>();
    }

    private void SendMessage(GameObject obj, int nCupType)
    {
        Debug.Log("MachineCup_Trigger check gamemode : " + VRConfig.gamemode);
        // In Silsip mode and above, a cup that already has coffee is not seated again. Names
        // containing EspresoCup or EspresoShot are read as EspresoCup_Renew, and any other name is
        // expected to carry CappuchinoCup_Renew.
        if (VRConfig.gamemode >= (int)Game_Mode.Silsip)
        {
            if (obj.name.Contains("EspresoCup") || obj.name.Contains("EspresoShot"))
            {
                if (obj.GetComponent<EspresoCup_Renew>().GetCheckState(EspressoState.GetCoffee))
                {
                    return;
                }
            }
            else
            {
                if (obj.GetComponent<CappuchinoCup_Renew>().GetCheckState(Cappuchino_State.GetCoffee))
                {
                    return;
                }
            }
        }
        // The receiver gets one object array: the seat for this cup type, both enum values as
        // ints, and the machine. For example, a name matching arrStrGoalName[1] is sent pos[1].
        object[] param = { pos[nCupType], (int)machineType, (int)posType, machine };
        obj.SendMessage("InMachine", param, SendMessageOptions.DontRequireReceiver);
    }

    private void OnDisable()
    {
        if (fixedObject != null)
        {
            // Disabling sends the same OutMachine message as an exit while a cup is seated.
            object[] param = { (int)machineType, (int)posType, null };
            fixedObject.SendMessage("OutMachine", param, SendMessageOptions.DontRequireReceiver);
        }
        fixedObject = null;
    }
    private void OutSendMessage(GameObject obj)
    {
        Debug.Log("VRConfig.gamemode : " + VRConfig.gamemode);
        object[] param = { (int)machineType, (int)posType, null };
        obj.SendMessage("OutMachine", param, SendMessageOptions.DontRequireReceiver);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Cup") || other.tag.Equals("Drink"))
        {
            ThrowObject_Renew cup = other.gameObject.GetComponent<ThrowObject_Renew>();
            int curType = -1;
            // Held cups, entries during the enterTime lock and objects without ThrowObject_Renew
            // are ignored.
            if (cup != null && !cup.isAttach && !isProcessing)
            {
                // Names are tried in order, so an object whose name contains both the first and
                // second goal names gets type 0.
                if (other.name.Contains(arrStrGoalName[0]))
                {
                    curType = 0;
                    Debug.Log("get curType : " + curType);
                }
                else if (other.name.Contains(arrStrGoalName[1]))
                {
                    curType = 1;
                    Debug.Log("get curType : " + curType);
                }
                else if (arrStrGoalName.Length > 2 && other.name.Contains(arrStrGoalName[2]))
                {
                    curType = 2;

                    Debug.Log("get curType : " + curType);
                }
                else
                {
                    Debug.Log("No Matched name : " + other.name);
                    return;
                }

                Debug.Log("call TriggerEnter : " + nTmpId + ", other name : " + other.name);
                Debug.Log("Entered : " + other.gameObject.name);
                // The newest accepted entry replaces fixedObject; the previous one is not sent
                // OutMachine here.
                fixedObject = other.gameObject;
                trackedObjects.Add(other.gameObject);
                SendMessage(other.gameObject, curType);
                // Blocks further entries for enterTime seconds of scaled time.
                StartCoroutine(DelayEnterProcess());
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Cup") || other.tag.Equals("Drink"))
        {
            // 최초 감지 오브젝트 확인
            if (fixedObject == other.gameObject)
            {
                fixedObject = null;
            }
            // OutMachine goes to any Cup- or Drink-tagged object that leaves, even one that was
            // never seated.
            OutSendMessage(other.gameObject);
            StartCoroutine(DelayExitProcess());
        }
    }
    private void EnableTrigger()
    {
        coll.enabled = true;
    }
    private void ResetFixedState()
    {
        bEnter = false;
    }
    private IEnumerator DelayEnterProcess()
    {
        isProcessing = true;
        yield return new WaitForSeconds(enterTime);
        isProcessing = false;
    }
    private IEnumerator DelayExitProcess()
    {
        yield return new WaitForSeconds(exitDelay);
        bEnter = false;      // bEnter 변경
    }
}
