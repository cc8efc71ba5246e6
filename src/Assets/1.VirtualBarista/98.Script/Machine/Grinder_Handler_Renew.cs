/*
 * Defines the grinder handle. Pulling it plays the handle animation and grinder sound and shrinks
 * objReposit away for half a real-time second. It also asks the parent Grinder for a coffee count
 * when the Grinder's portafilter is flagged InGrinder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Grinder_Handler_Renew : ThrowObject_Animation
{
    Grinder grinder;

    [SerializeField]
    GameObject objReposit;

    bool isFillCofee;

    protected override void DynamicInfo()
    {
        base.DynamicInfo();
        // The Grinder component must sit on the direct parent.
        grinder = transform.parent.GetComponent<Grinder>();
    }

    public override void AttachEffect()
    {
        Debug.Log("Call me Handle");

        // isAttach is reset straight away rather than on release.
        isAttach = false;

        // Stopping a running animation first makes each pull restart it from the beginning.
        if (ani.isPlaying)
        {
            ani.Stop();
        }

        ani.Play();

        GameMgr.GetInstance().PlayEffect2(SoundEffect.Grinder);
        StartCoroutine(CheckCollider());

        PorterFilter_Renew filter = grinder.GetPorterFilter();
        if (filter != null)
        {
            if (filter.GetCheckState(PorterFilterState.InGrinder))
            {
                grinder.GetCoffeeCount();
            }
        }
    }

    IEnumerator CheckCollider()
    {
        SetCollider(false);

        // A realtime wait, so the half second passes even when timeScale is 0.
        yield return new WaitForSecondsRealtime(0.5f);

        SetCollider(true);
    }

    public void SetCollider(bool state)
    {
        if (!state)
        {
            // objReposit is scaled to zero rather than deactivated, then restored to scale one.
            objReposit.transform.localScale = Vector3.zero;
        }
        else
        {
            objReposit.transform.localScale = Vector3.one;
        }
    }

    public void StopEffect()
    {
        GameMgr.GetInstance().StopEffect2();
    }
}
