/*
 * A dirty dish for the washing theme that is scrubbed with the sponge and then rinsed under
 * running water until clean. TouchHangju counts sponge touches until the bubble appears. WashWater
 * toggles rinsing, and WashingTimer accumulates rinse time while the dish is dirty, then shows the
 * particle and hides the bubble. DynamicHideBubble marks the dish clean. DynamicEffect and
 * DeDynamicEffect move the Washing theme's hints from sink handle to draining board as the dish is
 * attached, detached or changes state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DirtyObject : ThrowObject_Wash
{
    // Baseline touch count (number of times to touch)
    public int MAX_TOUCH_COUNT = 6;

    // Number of touches received from sponge
    private int nCurrentTouchedCnt = 0;

    // Washing time needed to finish
    public float MAX_WASH_COUNT = 1.0f;

    // Washing time accumulated so far
    private float nCurrentWashedCnt = 0;

    // Dirty or not?
    private bool isDirty = true;

    // Clean or not?
    private bool isClean = false;

    // Under running water or not?
    private bool isWashing = false;

    protected override void DynamicInfo()
    {
        InitWash();
        StartCoroutine(WashingTimer());
    }

    /// <summary>
    /// Polls every 0.01 real seconds and adds Time.deltaTime while a dirty dish is being washed.
    /// With MAX_WASH_COUNT 1.0, the dish finishes after about one second of accumulated frame time
    /// under water. The loop ends once the object is inactive.
    /// </summary>
    private IEnumerator WashingTimer()
    {
        do {
            yield return new WaitForSecondsRealtime(0.01f);
            if(isWashing && isDirty)
            {
                nCurrentWashedCnt += Time.deltaTime;
                if(nCurrentWashedCnt >= MAX_WASH_COUNT)
                {
                    ShowParticle();
                    HideBubble();
                }
            }
        } while (this.gameObject.activeSelf);
    }

    public override void OnHint()
    {
        base.OnHint();
        // Re-applies the attached-state hints when hinting turns on while the dish is already
        // held.
        if (isAttach)
            DynamicEffect();
    }

    public void SetEvent(int type, int index)
    {
        
    }

    public override void AttachEffect()
    {
        ((Washing)GameMgr.GetInstance().nCurThema).SetAttachObj(true);
        DynamicEffect();
    }

    public override void DynamicEffect()
    {
        if (true == bActiveEvent)
        {
            HideEffect();
            // A clean dish finishes the sink step and hints the draining board next. A dirty dish
            // with a bubble hints the sink handle. A dirty dish without a bubble leaves the hints
            // unchanged.
            if (false == GetDirty())
            {
                Debug.Log("Call dd");
                GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.SinkHandleTrg).FinishEvent();
                GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.DrainingBoard).OnHint();
                return;
            }
            else
            {
                if (GetBubble())
                {
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.SinkHandleTrg).OnHint();
                }
            }
        }
    }

    public override void DetachEffect()
    {
        ((Washing)GameMgr.GetInstance().nCurThema).SetAttachObj(false);
        DeDynamicEffect();
    }

    public override void DeDynamicEffect()
    {
        if (true == bActiveEvent)
        {
            ShowEffect();
            GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.SinkHandleTrg).FinishEvent();
            GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.DrainingBoard).FinishEvent();
        }
    }
    public bool GetDirty()
    {
        return isDirty;
    }
    public bool GetClean()
    {
        return isClean;
    }
    //Touch with sponge
    public void TouchHangju()
    {
        if (isDirty)
        {
            // With MAX_TOUCH_COUNT 6, touches one to five raise the count from 0 to 5. The sixth
            // satisfies 5 + 1 >= 6 and shows the bubble. The count stops there, so every later
            // touch while the dish is dirty repeats this branch.
            if ((nCurrentTouchedCnt + 1) >= MAX_TOUCH_COUNT)
            {
                ShowBubble();
                if (bActiveEvent)
                {
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.Hangju).FinishEvent();
                    GameMgr.GetInstance().nCurThema.GetHintObject(Washing_Info.SinkHandleTrg).OnHint();
                }
            }
            else
            {
                nCurrentTouchedCnt++;
            }
        }
    }

    public void WashWater(bool state)
    {
        isWashing = state;
    }

    public override void DynamicShowBubble()
    {
        ((Washing)GameMgr.GetInstance().nCurThema).SetFirstBubble();
    }

    public override void DynamicHideBubble()
    {
        isDirty = false;
        isClean = true;
        ((Washing)GameMgr.GetInstance().nCurThema).SetFirstClean();
        DynamicEffect();
    }
}
