/*
 * Espresso machine button. In the Learning theme a press only checks whether this is the current
 * guide step. Otherwise it asks the machine for the porter filter fitted for mtype and starts the
 * pour into the cup, passing OnPushEvent so the filter can toggle the push effect on and off. If
 * the filter is not yet marked isFillCup, CheckMachine runs first and the pour starts 0.25 s later
 * through InvokePorterFilter.
 */
using UnityEngine;

public class ManualEspressoBtn : ThrowObject_Renew
{
    #region Inner_Component
    [SerializeField]
    private MachineType             mtype;                  //머신의 타입에 따라 끼우는 필터가 다름

    [SerializeField]
    private EspressoMachine_Renew    machine;               //

    [SerializeField]
    private GameObject              objPushEffect;          //

    #endregion

    /// <summary>
    /// The guide is shown before the base hint, and only in the Learning theme.
    /// </summary>
    public override void OnHint()
    {
        if(GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            ShowGuide();
        }
        base.OnHint();
    }

    public override void HideGuide()
    {
        FinishEvent();
        base.HideGuide();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord(13);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.Espresso_pipeL).OnHint();
    }

    public override void AttachEffect()
    {

        if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            // A press out of guide order counts as a failure rather than progress.
            if(GetCurrentGuide())
            {
                HideGuide();
            }
            else
            {
                Fail();
            }
            return;
        }


        PorterFilter_Renew  pFilter = null;
        //버튼 누를 때 필터가 머신에 끼워져 있는지 체크
        if ((pFilter = machine.GetPorterFilter(mtype))!= null)
        {
            if(!pFilter.isFillCup)
            {
                pFilter.CheckMachine();
                // Invoke calls the method by name, so renaming InvokePorterFilter breaks this
                // delay; it looks the filter up again in case it was removed during the wait.
                Invoke("InvokePorterFilter", 0.25f);
            }
            else
            {
                pFilter.FillInCup
                    (
                    OnPushEvent
                    );
            }

          
        }
        else
        {
            Debug.Log("Machine null");
        }

        if (bActiveEvent)
        {
            DynamicEffect();
        }
    }

    public void InvokePorterFilter()
    {
        PorterFilter_Renew pFilter = null;
        //버튼 누를 때 필터가 머신에 끼워져 있는지 체크
        if ((pFilter = machine.GetPorterFilter(mtype)) != null)
        {
            pFilter.FillInCup
                    (
                    OnPushEvent
                    );
        }

    }

    public override void DynamicEffect()
    {
        HideEffect();
    }

    /// <summary>
    /// Callback given to FillInCup; state true shows the push effect and false hides it.
    /// </summary>
    public void OnPushEvent(bool state)
    {
        objPushEffect.SetActive(state);
    }
}
