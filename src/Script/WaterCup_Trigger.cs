/*
 * Seats one cup under the water handle. An object whose name contains the goal object's name is
 * registered with the handle and sent InMachine with pos, and it counts as entered after
 * enterTime. When an entered, tracked object leaves, it is unregistered and sent OutMachine. The
 * entered flag clears after exitDelay, so new entries are blocked until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterCup_Trigger : MonoBehaviour
{
    protected int nTmpId = -1;

    [SerializeField]
    private WaterHandle_Renew parentHandle;

    [SerializeField]
    protected GameObject objGoal;

    [SerializeField]
    private Transform pos;

    private HashSet<GameObject> trackedObjects = new HashSet<GameObject>();

    private bool isProcessing = false; // bEnter 상태 변경 중인지 여부

    private bool bEnter = false;      // 오브젝트가 들어왔는지 여부

    private GameObject fixedObject; // TagObject와 일치하는 오브젝트

    public float enterTime = 0.5f;  // 진입 판정 대기 시간
    public float exitDelay = 1.0f; // 이탈 판정 대기 시간

    private void SendMessage(GameObject obj)
    {
        parentHandle.SetInTheCup(obj);
        obj.SendMessage("InMachine", pos, SendMessageOptions.DontRequireReceiver);
    }

    private void OutSendMessage(GameObject obj)
    {
        parentHandle.OutInTheCup();
        obj.SendMessage("OutMachine", SendMessageOptions.DontRequireReceiver);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Entries are refused while a cup is seated, while an entry is still pending, and for
        // objects already tracked.
        if (bEnter || isProcessing || trackedObjects.Contains(other.gameObject)) return;

        if (other.name.Contains(objGoal.name))
        {
            fixedObject = other.gameObject;
            trackedObjects.Add(other.gameObject);
            SendMessage(other.gameObject);
            StartCoroutine(DelayEnterProcess());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (isProcessing && trackedObjects.Contains(other.gameObject))    // 진입 판정 중에 나가면 판정을 멈추고 이탈로 처리
        {
            // StopAllCoroutines cancels the pending DelayEnterProcess and any running
            // DelayExitProcess; bEnter is forced true so the exit below is processed.
            StopAllCoroutines();
            isProcessing = false;
            bEnter = true;
        }
        // Untracked objects are ignored, and so are exits before an entry completes, unless that
        // exit cut short a pending entry.
        if (!bEnter || !trackedObjects.Contains(other.gameObject)) return;

        // 최초 감지 오브젝트 확인
        if (fixedObject == other.gameObject)
        {
            fixedObject = null;
        }
        // Removing the object from the tracked set lets the same cup be seated again once
        // exitDelay has passed.
        trackedObjects.Remove(other.gameObject);
        OutSendMessage(other.gameObject);
        // Until exitDelay passes, bEnter stays true and new entries are refused; with the default
        // 1.0, a cup placed again within a second is ignored.
        StartCoroutine(DelayExitProcess());
    }

    private IEnumerator DelayEnterProcess()
    {
        isProcessing = true; // bEnter 상태 변경중
        yield return new WaitForSeconds(enterTime);
        bEnter = true;       // bEnter 변경
        isProcessing = false; // bEnter 상태 변경 완료
    }

    private IEnumerator DelayExitProcess()
    {
        yield return new WaitForSeconds(exitDelay);
        bEnter = false;      // bEnter 변경
    }

    private void ResetFixedState()
    {
        bEnter = false;
    }
}
