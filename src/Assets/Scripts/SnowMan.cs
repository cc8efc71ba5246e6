/*
 * Steers a NavMeshAgent through named trigger zones. Entering "Start" through "Start9" sends it
 * toward tranGoal 0 through 9. Entering "Stop" halts it, sets the Animator State to 2, and resumes
 * walking with State 1 five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SnowMan : MonoBehaviour
{
    public NavMeshAgent nv;
    [SerializeField]
    Transform[] tranGoal;
    public Vector3[] vecGoal;

    Animator anim;

    [SerializeField]
    GameObject[] objObstacle;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Zones with any other name are ignored. tranGoal needs ten entries so that "Start9" can
        // index it.
        switch (other.name)
        {
            case "Start":
                nv.SetDestination(tranGoal[0].localPosition);
                break;
            case "Start1":
                nv.SetDestination(tranGoal[1].localPosition);
                break;
            case "Start2":
                nv.SetDestination(tranGoal[2].localPosition);
                break;
            case "Start3":
                nv.SetDestination(tranGoal[3].localPosition);
                break;
            case "Start4":
                nv.SetDestination(tranGoal[4].localPosition);
                break;
            case "Start5":
                nv.SetDestination(tranGoal[5].localPosition);
                break;
            case "Start6":
                nv.SetDestination(tranGoal[6].localPosition);
                break;
            case "Start7":
                nv.SetDestination(tranGoal[7].localPosition);
                break;
            case "Start8":
                nv.SetDestination(tranGoal[8].localPosition);
                break;
            case "Start9":
                nv.SetDestination(tranGoal[9].localPosition);
                break;

            case "Stop":
                nv.isStopped = true;
                anim.SetInteger("State", 2);
                StartCoroutine(OnCompleteAnimation());
                break;
        }
    }

    IEnumerator OnCompleteAnimation()
    {
        // State is read before the wait. When this starts from "Stop" it is already 2, so the
        // agent resumes after five seconds even if State changes in the meantime.
        int nState = anim.GetInteger("State");

        yield return new WaitForSeconds(5.0f);

        if (nState == 2)
        {
            anim.SetInteger("State", 1);
            nv.isStopped = false;
        }
    }

}
