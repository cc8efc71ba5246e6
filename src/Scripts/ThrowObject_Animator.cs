/*
 * Base for props with an Animator: DynamicInfo caches it and starts AnimationLoop, which runs
 * DynamicAnimation for a raised isAnimation flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowObject_Animator : ThrowObject_Renew
{
    protected Animator anim;
    private bool isAnimation = false;

    protected override void DynamicInfo()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(AnimationLoop());
    }

    public virtual void ObjectOn()
    {

    }

    public virtual void ObjectOff()
    {

    }

    public virtual void OneButton()
    {

    }

    protected virtual void DynamicAnimation()
    {

    }

    /// <summary>
    /// Polls every 0.1 s of unscaled time and clears the flag before the call, so one request runs
    /// once.
    /// </summary>
    protected IEnumerator AnimationLoop()
    {
        do
        {
            if (isAnimation)
            {
                isAnimation = false;
                DynamicAnimation();
            }                

            yield return new WaitForSecondsRealtime(0.1f);
        }
        while (gameObject.activeSelf);
    }
}
