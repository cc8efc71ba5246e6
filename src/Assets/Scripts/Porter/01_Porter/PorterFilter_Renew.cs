/*
 * Drives one porter filter through a coffee-making drill, keeping progress in three flag sets.
 * porterState holds the current steps: AddState sets a flag, RemoveState clears it, and
 * InitEmptyCoffee or EmptyCoffee reset it. porterScoreState only gains flags, so each step's
 * success can be shown once. cleanState tracks the clean-up drill. Grinder, tamper, group head and
 * knock box code call PutInCoffee, Temping, InGrinder/OutGrinder, InMachine/OutMachine and
 * EmptyCoffee/CleanPorter in drill order, and FillInCup starts and stops an extraction that Update
 * times. DynamicEffect reads the flags to hint the next object, and DeDynamicEffect finishes
 * earlier hints before handing back to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;


public class PorterFilter_Renew : ThrowObject_Animation
{
    [SerializeField]
    private GameObject objCoffee;
    [SerializeField]
    private GameObject objWater;
    [SerializeField]
    private GameObject objSteam;
    [SerializeField]
    private EspressoMachine_Renew machine;
    /// <summary>
    /// Two PutInCoffee calls fill the basket: the first sets nGetCoffee 0→1, and the second sets it
    /// 1→2, which equals this limit and adds GetCoffee.
    /// </summary>
    private const int MAX_GET_COFFEE_CNT      = 2;
    /// <summary>
    /// Temping counts down from this value. Each remaining count indexes initTempingPos, so both
    /// arrays must keep this length.
    /// </summary>
    private const int MAX_TEMPING_CNT         = 2;
    /// <summary>
    /// EmptyCoffee must be called this many times before ThrowCoffee is set.
    /// </summary>
    private const int MAX_THROW_COFFEE_CNT    = 4;
    /// <summary>
    /// CleanPorter must be called this many times before the CleanPorter clean flag is set.
    /// </summary>
    private const int MAX_CLEAN_CNT           = 3;
    private const float MAX_COMPLETE_TIMER    = 2.5f;
    /// <summary>
    /// The progress ring in Update fills linearly and reaches 1 at 3.5 seconds. After that it is
    /// held at 1.
    /// </summary>
    private const float MAX_CIRCLE_COMPLETE_TIMER = 3.5f;
    /// <summary>
    /// Update stops advancing the extraction timer once it reaches 5 seconds. The value passed to
    /// the machine is the timer divided by this, so 5 seconds gives 1.
    /// </summary>
    private const float MAX_TIMER             = 5.0f;
    public int nInstanceID;

    /// <summary>
    /// Blocks repeated EarnComponent calls. It is set there and cleared 0.5 seconds later by
    /// SetEarnComponent through Invoke.
    /// </summary>
    private bool isEarnComponent = false;

    /// <summary>
    /// Tamps still needed. PutInCoffee resets it to MAX_TEMPING_CNT when the second dose lands.
    /// </summary>
    private int nTempingCnt = MAX_TEMPING_CNT;
    private Vector3 clearCoffeePos = new Vector3(0f, 0f, 0.02643692f);

    /// <summary>
    /// Local positions of the coffee mesh for each dose, indexed by the dose count before it is
    /// incremented. DynamicInfo also uses index 1 to show a full basket in the clean-up theme.
    /// </summary>
    private Vector3[] initCoffeePos = new Vector3[MAX_GET_COFFEE_CNT]
    {
        new Vector3(0f,0f,0.012f),
        new Vector3(0f,0f,0.028f)
    };

    /// <summary>
    /// Coffee mesh scales indexed by the tamps remaining after a tamp. Going 2→1 gives z 0.5, and
    /// going 1→0 gives z 0.01.
    /// </summary>
    private Vector3[] initTempingPos = new Vector3[MAX_TEMPING_CNT]
    {
        new Vector3(1.0f,1.0f,0.01f),
        new Vector3(1.0f,1.0f,0.5f)
    };

    [CEnumFlags]
    public PorterFilterState porterState = PorterFilterState.Idle;
    /// <summary>
    /// Gains flags only through AddState and is never cleared in this class. This lets InMachine
    /// and EarnComponent award success only the first time a step is reached.
    /// </summary>
    public PorterFilterState porterScoreState = PorterFilterState.Idle;
    /// <summary>
    /// Starts at Idle, which is itself bit 1. ThrowCoffee and CleanPorter are ORed on top.
    /// PutInCoffee resets it to Idle when a new dose starts.
    /// </summary>
    [CEnumFlags]
    public PorterCleanState cleanState = PorterCleanState.Idle;
    /// <summary>
    /// True once tamping finishes, or from the start in the clean-up theme. GetReadyInMachine
    /// requires it before extraction can start.
    /// </summary>
    private bool bClearTemping = false;
    /// <summary>
    /// Indexed by nExamStep. In Exam mode, FillInCup increments it for an extraction of 25 to 34
    /// ml.
    /// </summary>
    public int[] nPerfectGetCoffee;
    public int nExamStep;
    /// <summary>
    /// Doses placed so far, 0 to MAX_GET_COFFEE_CNT.
    /// </summary>
    private int nGetCoffee = 0;
    /// <summary>
    /// Set when the knock-out count completes in EmptyCoffee. Cleared when a new dose starts.
    /// </summary>
    private bool bKnockBox = false;
    /// <summary>
    /// Seconds of extraction elapsed. Update advances it and stops at MAX_TIMER.
    /// </summary>
    private float fCurTimer = 0f;
    /// <summary>
    /// Cooldown that OutGrinder starts. While current_outmachine_time is above zero, InGrinder
    /// ignores re-entry. Update counts it down.
    /// </summary>
    private float MAX_IN_MACHINE_TIME = 0.5f;
    private float current_outmachine_time = 0f;
    /// <summary>
    /// Knock-out taps counted by EmptyCoffee. Reset when a new dose starts.
    /// </summary>
    private int nCurrentTouchedCnt = 0;
    /// <summary>
    /// Sponge wipes counted by CleanPorter. Reset when a new dose starts.
    /// </summary>
    private int nCurrentCleanedCnt = 0;
    /// <summary>
    /// True while an extraction is running. FillInCup and AttachEffect clear it and reset the
    /// timer, the progress and the water and steam objects.
    /// </summary>
    public bool isFillCup;
    /// <summary>
    /// Stored by FillInCup when extraction starts. It is called with true at start and with false
    /// when FillInCup or AttachEffect stops the extraction, then cleared.
    /// </summary>
    private callback cbButton;

    /// <summary>
    /// Runs each frame. It counts down the grinder cooldown and, while extracting, advances the
    /// timer and pushes progress to the ring and the machine.
    /// </summary>
    private void Update()
    {
        if (this.current_outmachine_time > 0.0f)
        {
            this.current_outmachine_time -= Time.deltaTime;
        }
        if(isFillCup && fCurTimer < MAX_TIMER)
        {
            fCurTimer += 1.0f * Time.deltaTime;
            // Steam is switched on during the first second of extraction and stays on until
            // extraction stops.
            if (fCurTimer <= 1.0f)
            {
                objSteam.SetActive(true);
            }
            // Timer in tenths of a second, passed as the displayed value. For example, 2.37 s
            // gives 23.
            int value = Mathf.FloorToInt(fCurTimer * 10);
            float fProgressValue = 0;
            // The ring runs faster than the machine fill. At 1.75 s the ring shows 0.5, while the
            // machine value below is 1.75 / 5 = 0.35.
            if (fCurTimer <= MAX_CIRCLE_COMPLETE_TIMER)
            {
                fProgressValue = (fCurTimer / MAX_CIRCLE_COMPLETE_TIMER) * 1.0f;
                utilProgress.SetData(fProgressValue, value);
            }
            else
            {
                utilProgress.SetData(1.0f, value);
            }
            fProgressValue = (fCurTimer / MAX_TIMER) * 1.0f;
           // currentPos is cast straight to an int seat index here, without the -1..2 range check
           // used for CoffeeMachine_On/Off.
           machine.Fill_In_Cup_GetML((int)currentPos, fProgressValue, value);
        }
    }

    /// <summary>
    /// Seat index as an enum: -1 is none, 0 and 1 are the machine's group head seats, and 2 is the
    /// grinder. Its int value indexes machine seats throughout.
    /// </summary>
    [SerializeField]
    private PorterPos currentPos = PorterPos.Idle;
    UtilProgress utilProgress = null;

    /// <summary>
    /// The clean-up theme starts with a used, tamped puck in the basket, so its drill begins at the
    /// knock box. In the learning theme, MaxGrabPoints is set to 0.
    /// </summary>
    protected override void DynamicInfo()
    {
        if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.CleanUp)
        {
            objCoffee.transform.localScale  = initTempingPos[0];
            objCoffee.transform.localPosition = initCoffeePos[1];
            objCoffee.SetActive(true);
            bClearTemping = true;
        }
        else if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            grabbable.MaxGrabPoints = 0;
        }

        // The base setup runs before UtilProgress and the Body renderer are looked up. Update and
        // FillInCup dereference utilProgress, so it must be present on this object.
        base.DynamicInfo();
        utilProgress = GetComponent<UtilProgress>();
        baseRender = transform.Find("Body").GetComponent<Renderer>();
        baseMaterial = baseRender.material;
    }

    /// <summary>
    /// In the learning theme this shows the guide and stops. Otherwise, when isAttach is set,
    /// DynamicEffect picks the next object to hint.
    /// </summary>
    public override void OnHint()
    {
        base.OnHint();
        if(GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            ShowGuide();
            return;
        }

        if (isAttach)
        {
            DynamicEffect();
        }
       
    }
    public override void HideGuide()
    {
        // Finishes this object's own hint before the base guide is hidden.
        FinishEvent();
        base.HideGuide();
    }

    /// <summary>
    /// After the learning step with this filter, moves the talk to Step17 and hints the hot water
    /// button.
    /// </summary>
    protected override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord((int)UiTalkType.Step17);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.HotWaterBtn).OnHint();
    }

    /// <summary>
    /// Grab handling. In the learning theme, a grab is accepted only when this object is the
    /// current guide, and Fail is called otherwise. In other themes, the grab sets
    /// PickPorterFilter, cancels any running extraction without grading it, and then either pulls
    /// the filter off a group head or refreshes hints.
    /// </summary>
    public override void AttachEffect()
    { 
        if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            if (GetCurrentGuide())
            {
                HideGuide();
            }
            else
            {
                Fail();
            }
            return;
        }


        AddState(PorterFilterState.PickPorterFilter);
        
        if(isFillCup)
        {
            isFillCup = false;
            fCurTimer = 0.0f;
            utilProgress.InitData();
            objWater.SetActive(false);
            objSteam.SetActive(false);
            // Only indices 0 to 2 are passed to the machine, so Idle (-1) never switches a machine
            // off.
            if (-1 < (int)currentPos && (int)currentPos < 3)
                GameMgr.GetInstance().CoffeeMachine_Off((int)currentPos);
            if (cbButton != null)
                cbButton(false);
            cbButton = null;
        }
        Debug.Log("rigid : " + rigid.useGravity.ToString() + ", kinematic : " + rigid.isKinematic.ToString());
        // Grabbing the filter while it sits in a machine seat counts as taking it out.
        // EarnComponent handles that.
        if (this.currentPos.Equals(PorterPos.Machine_Left) || this.currentPos.Equals(PorterPos.Machine_Right))
        {
            Debug.Log("PorterFilter Attach EarnComponent");
            EarnComponent();
        }
        else
        {
            Debug.Log("PorterFilter Attach Else");
            if (bActiveEvent)
            {
               HideEffect();
               DynamicEffect();
            }
        }

       
    }

    /// <summary>
    /// Chooses the next hint from the flags, testing the latest step first: CompleteMachine shows
    /// nothing, then CompleteTemping, then GetCoffee, then InGrinder, and then no step at all.
    /// Within a step, an unheld filter hints itself, so the drill resumes from wherever the filter
    /// was put down.
    /// </summary>
    public override void DynamicEffect()
    {
        GameMgr gameMgr = GameMgr.GetInstance();
        ThemaMgr themaMgr = gameMgr.nCurThema;
        int nCurTheme = gameMgr.nCurThemaNo;
        switch(nCurTheme)
        {
            case (int)ThemaInfo.Espresso:
            case (int)ThemaInfo.Americano_Hot:
            case (int)ThemaInfo.Americano_Ice:
            case (int)ThemaInfo.Cappuccino:
            case (int)ThemaInfo.CaramelMacchiato:
            case (int)ThemaInfo.CafeMocha:
                {
                    // Extraction has been graded, so this filter gives no more hints.
                    if (GetCheckState(PorterFilterState.CompleteMachine))
                    {
                        break;
                    }
                    if(GetCheckState(PorterFilterState.CompleteTemping)) // MachineStep
                    {
                        if(GetCheckState(PorterFilterState.InMachine))
                        {
                            // The machine is checked at seat 0 only. The InMachine|CompleteTemping
                            // test is already true on this path, so FillEspreso alone also leads
                            // to the ManualEspresso hint.
                            if ((gameMgr.GetMachine().IsGetReadyInMachine(0) && GetCheckState((PorterFilterState.InMachine | PorterFilterState.CompleteTemping))) || GetCheckState(PorterFilterState.FillEspreso))
                            {
                                gameMgr.GetHintObject(ObjectInfo.ManualEspresso).OnHint();
                            }
                            else if(nCurTheme == (int)ThemaInfo.Cappuccino)
                            {
                                // Hint objects are cast to the cup class. If a registered hint
                                // object has a different type, the cast throws
                                // InvalidCastException.
                                CappuchinoCup_Renew cappuchino_Left = (CappuchinoCup_Renew)gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Left);
                                CappuchinoCup_Renew cappuchino_Right = (CappuchinoCup_Renew)gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Right);
                                if (!cappuchino_Left.inMachine)
                                {
                                    gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Left).OnHint();
                                }
                                if(!cappuchino_Right.inMachine)
                                {
                                    gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Right).OnHint();
                                }
                            }
                            else
                            {
                                EspresoCup_Renew espreso_Left = (EspresoCup_Renew)gameMgr.GetHintObject(ObjectInfo.EspresoCup_Left);
                                EspresoCup_Renew espreso_Right = (EspresoCup_Renew)gameMgr.GetHintObject(ObjectInfo.EspresoCup_Right);
                                if (!espreso_Left.inMachine)
                                {
                                    gameMgr.GetHintObject(ObjectInfo.EspresoCup_Left).OnHint();
                                }
                                if(!espreso_Right.inMachine)
                                {
                                    gameMgr.GetHintObject(ObjectInfo.EspresoCup_Right).OnHint();
                                }
                            }
                        }
                        else
                        {
                            if(!GetCheckState(PorterFilterState.PickPorterFilter))
                            {
                                OnHint();
                            }
                            else
                            {
                                // The filter is held with a tamped puck, so the manual button hint
                                // is cleared and the left group head is hinted.
                                gameMgr.GetHintObject(ObjectInfo.ManualEspresso).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.GroupHead_Left).OnHint();
                            }
                        }
                    }
                    else if(GetCheckState(PorterFilterState.GetCoffee)) // TempingStep
                    {
                        // Both bits are required. If the temper is held but the filter is not in
                        // the grinder, neither branch below hints anything.
                        if(GetCheckState(PorterFilterState.PickTemper | PorterFilterState.InGrinder))
                        {
                            gameMgr.GetHintObject(ObjectInfo.PorterEffect).OnHint();
                        }
                        else
                        {
                            if (!GetCheckState(PorterFilterState.PickPorterFilter))
                            {
                                OnHint();
                            }
                            else if(!GetCheckState(PorterFilterState.PickTemper))
                            {
                                gameMgr.GetHintObject(ObjectInfo.Temper).OnHint();
                            }
                        }
                    }
                    else if(GetCheckState(PorterFilterState.InGrinder)) // GrindStep
                    {
                        // Ground into but not yet dosed: the grinder handle is hinted.
                        gameMgr.GetHintObject(ObjectInfo.Grinder_Handle).OnHint();
                    }
                    else
                    {
                        if (!GetCheckState(PorterFilterState.PickPorterFilter))
                        {
                            OnHint();
                        }
                        else
                        {
                            gameMgr.GetHintObject(ObjectInfo.Grinder).OnHint();
                        }
                    }
                }
                break;
            case (int)ThemaInfo.Steaming:
                {
                }
                break;
            case (int)ThemaInfo.CleanUp:
                {
                    // Knocked and wiped means the filter goes back into the group head. Knocked
                    // only means the sponge is next. Otherwise the knock box is next.
                    PorterCleanState initState = PorterCleanState.CleanPorter | PorterCleanState.ThrowCoffee;
                    if(GetCheckState(initState))
                    {
                        themaMgr.GetHintObject(CleanUp_Info.GroupHead_Left).OnHint();
                        themaMgr.GetHintObject(CleanUp_Info.Sponge_Porter).FinishEvent();
                    }
                    else if (GetCheckState(PorterCleanState.ThrowCoffee))
                    {
                        themaMgr.GetHintObject(CleanUp_Info.Sponge_Porter).OnHint();
                    }
                    else
                    {
                        themaMgr.GetHintObject(CleanUp_Info.KnockBox).OnHint();
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Release handling. In a machine seat the filter stays kinematic, so it hangs in place.
    /// Anywhere else it becomes dynamic and falls with gravity.
    /// </summary>
    public override void DetachEffect()
    {
        RemoveState(PorterFilterState.PickPorterFilter);
        if(!this.currentPos.Equals(PorterPos.Machine_Left) && !this.currentPos.Equals(PorterPos.Machine_Right))
        {
            rigid.isKinematic = false;
        }
        else
        {
            Debug.Log("DetachCall currentPos : " + currentPos.ToString());
            rigid.isKinematic = true;
        }
        rigid.useGravity = true;

        // A filter left in a seat keeps its hints. EarnComponent refreshes them when it is taken
        // out.
        if (this.currentPos.Equals(PorterPos.Machine_Left) || this.currentPos.Equals(PorterPos.Machine_Right))
        {
            return;
        }

        if (bActiveEvent)
        {
            DeDynamicEffect();
        }
    }
    /// <summary>
    /// Finishes the hints that the previous step may have lit, then in most cases calls
    /// DynamicEffect to light the current one. The exceptions are CompleteMachine, the tamping step
    /// while the temper is held in the grinder, and the clean-up theme, which calls ShowEffect
    /// first and does not re-hint.
    /// </summary>
    public override void DeDynamicEffect()
    {
        GameMgr gameMgr = GameMgr.GetInstance();
        ThemaMgr themaMgr = gameMgr.nCurThema;
        int nCurTheme = gameMgr.nCurThemaNo;
        switch (nCurTheme)
        {
            case (int)ThemaInfo.Espresso:
            case (int)ThemaInfo.Americano_Hot:
            case (int)ThemaInfo.Americano_Ice:
            case (int)ThemaInfo.Cappuccino:
            case (int)ThemaInfo.CaramelMacchiato:
            case (int)ThemaInfo.CafeMocha:
                {
                    if (GetCheckState(PorterFilterState.CompleteMachine))
                    {
                        break;
                    }
                    if (GetCheckState(PorterFilterState.CompleteTemping)) // MachineStep
                    {
                        if (GetCheckState(PorterFilterState.InMachine))
                        {
                            if (!GetCheckState(PorterFilterState.PickPorterFilter))
                            {
                                // The filter sits in the group head unheld, so the group head hint
                                // and both cup hints for the theme are finished before re-hinting.
                                gameMgr.GetHintObject(ObjectInfo.GroupHead_Left).FinishEvent();
                                if (nCurTheme == (int)ThemaInfo.Cappuccino)
                                {
                                    gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Left).FinishEvent();
                                    gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Right).FinishEvent();
                                }
                                else
                                {
                                    gameMgr.GetHintObject(ObjectInfo.EspresoCup_Left).FinishEvent();
                                    gameMgr.GetHintObject(ObjectInfo.EspresoCup_Right).FinishEvent();
                                }
                            }
                            else
                            {
                                gameMgr.GetHintObject(ObjectInfo.GroupHead_Left).FinishEvent();
                            }
                            DynamicEffect();
                        }
                        else
                        {
                            // Not seated after tamping: every earlier step's hints are cleared, so
                            // DynamicEffect can re-hint either the filter itself or the group
                            // head.
                            if (!GetCheckState(PorterFilterState.PickPorterFilter))
                            {
                                gameMgr.GetHintObject(ObjectInfo.GroupHead_Left).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.PorterEffect).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.Temper).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.Grinder_Handle).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.Grinder).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Left).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Right).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.EspresoCup_Left).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.EspresoCup_Right).FinishEvent();
                            }
                            else
                            {
                                gameMgr.GetHintObject(ObjectInfo.PorterEffect).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.Temper).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.Grinder_Handle).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.Grinder).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Left).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.CappuchinoCup_Right).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.EspresoCup_Left).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.EspresoCup_Right).FinishEvent();
                                HideEffect();
                            }
                            DynamicEffect();
                        }
                    }
                    else if (GetCheckState(PorterFilterState.GetCoffee)) // TempingStep
                    {
                        gameMgr.GetHintObject(ObjectInfo.Grinder_Handle).FinishEvent();
                        if (GetCheckState(PorterFilterState.PickTemper | PorterFilterState.InGrinder))
                        {
                            // The temper is held while the filter is in the grinder. The grinder
                            // handle hint is finished, and the PorterEffect hint from
                            // DynamicEffect is left as it is.
                            return;
                        }
                        else
                        {
                            if (!GetCheckState(PorterFilterState.PickPorterFilter))
                            {
                                gameMgr.GetHintObject(ObjectInfo.PorterEffect).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.Temper).FinishEvent();
                            }
                            else if (!GetCheckState(PorterFilterState.PickTemper))
                            {
                                gameMgr.GetHintObject(ObjectInfo.PorterEffect).FinishEvent();
                                gameMgr.GetHintObject(ObjectInfo.Temper).FinishEvent();
                            }
                        }
                        DynamicEffect();
                    }
                    else if (GetCheckState(PorterFilterState.InGrinder)) // GrindStep
                    {
                        gameMgr.GetHintObject(ObjectInfo.Grinder_Handle).FinishEvent();
                        gameMgr.GetHintObject(ObjectInfo.Grinder).FinishEvent();
                        DynamicEffect();
                    }
                    else
                    {
                        if (!GetCheckState(PorterFilterState.PickPorterFilter))
                        {
                            HideEffect();
                            gameMgr.GetHintObject(ObjectInfo.Grinder).FinishEvent();
                            gameMgr.GetHintObject(ObjectInfo.Grinder_Handle).FinishEvent();
                            DynamicEffect();
                        }
                        else
                        {
                            gameMgr.GetHintObject(ObjectInfo.Grinder).FinishEvent();
                            gameMgr.GetHintObject(ObjectInfo.Grinder_Handle).FinishEvent();
                            DynamicEffect();
                        }
                    }
                }
                break;
            case (int)ThemaInfo.Steaming:
                {
                }
                break;
            case (int)ThemaInfo.CleanUp:
                {
                    ShowEffect();
                    PorterCleanState initState = PorterCleanState.CleanPorter | PorterCleanState.ThrowCoffee;
                    if (GetCheckState(initState))
                    {
                        themaMgr.GetHintObject(CleanUp_Info.GroupHead_Left).FinishEvent();
                        themaMgr.GetHintObject(CleanUp_Info.Sponge_Porter).FinishEvent();
                    }
                    else if (GetCheckState(PorterCleanState.ThrowCoffee))
                    {
                        themaMgr.GetHintObject(CleanUp_Info.Sponge_Porter).FinishEvent();
                    }
                    else
                    {
                        themaMgr.GetHintObject(CleanUp_Info.KnockBox).FinishEvent();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Grabbing is always allowed for this object.
    /// </summary>
    public override bool GetGrab()
    {
        return true;
    }

    public int GetCoffee()
    {
        return this.nGetCoffee;
    }

    public bool GetAnimation()
    {
        return this.ani.enabled;
    }

    public int GetTempingCount()
    {
        return this.nTempingCnt;
    }

    /// <summary>
    /// Each call with tamps remaining plays a sound, decrements the count and rescales the coffee
    /// mesh from initTempingPos. At 0 it marks the puck tamped, shows success only if
    /// CompleteTemping is not already set, and refreshes hints. Calls after that change nothing and
    /// return 0.
    /// </summary>
    public int Temping()
    {
        if (this.nTempingCnt > 0)
        {
            GameMgr.GetInstance().PlayOntShotSound(SoundEffect.Get);
            --this.nTempingCnt;
            this.objCoffee.transform.localScale = this.initTempingPos[this.nTempingCnt];
            if(nTempingCnt == 0)
            {
                bClearTemping = true;
                if(!GetCheckState(PorterFilterState.CompleteTemping))
                {
                    ShowSuccess();
                }
                AddState(PorterFilterState.CompleteTemping);
                DeDynamicEffect();
                return this.nTempingCnt;
            }
            return this.nTempingCnt;
        }
        return this.nTempingCnt;
    }
    /// <summary>
    /// True only for seat 0 or 1. The grinder and Idle return false.
    /// </summary>
    public bool GetInMachine()
    {
        if((currentPos != PorterPos.Machine_Left) && currentPos != PorterPos.Machine_Right)
        {
            return false;
        }
        return true;
    }
    public bool GetEmptyKnockBox()
    {
        return this.bKnockBox;
    }
    public void SetAnimation(bool state)
    {
        this.ani.enabled = state;
    }

    /// <summary>
    /// Seats the filter in a group head. args[0] must be the seat Transform, and args[1] must
    /// format to the seat index, 0 or 1. int.Parse throws FormatException otherwise. A repeat call
    /// for the seat the filter already holds does nothing.
    /// </summary>
    public void InMachine(object[] args)
    {
        Transform trf = (Transform)args[0];
        int index = int.Parse(args[1].ToString());
        PorterPos pos = (PorterPos)index;
        if (!currentPos.Equals(pos))
        {
            currentPos = pos;
            // The machine is told which seat this object fills before the pull-out clip plays and
            // the filter is snapped to the seat and glued.
            machine.GetEmptyPorterFilterSeat(index, gameObject);
            this.SetAnimation(true);
            ani.Stop();
            grabbable.enabled = false;
            if (!ani.isPlaying)
            {
                ani.clip = ani.GetClip("PorterOut");
                ani.Play();
                this.MoveObject(trf);
                GlueComponent();
            }
            grabbable.enabled = true;
            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.CleanUp)
            {
                // In the clean-up theme, seating counts as a step only after knocking and wiping.
                // Success is shown once per score state.
                if (!GetCheckState(PorterFilterState.InMachine) && GetCheckState(PorterCleanState.CleanPorter | PorterCleanState.ThrowCoffee))
                {
                    if(!GetCheckScoreState(PorterFilterState.InMachine))
                    {
                        ShowSuccess();
                    }
                    AddState(PorterFilterState.InMachine);
                    HideEffect();
                }
            }
            else
            {
                // In the other themes, InMachine is always added. Success is shown only when
                // ground coffee is present and the step has never been scored.
                if (!GetCheckState(PorterFilterState.InMachine) && GetCheckState(PorterFilterState.GetCoffee))
                {
                    if (!GetCheckScoreState(PorterFilterState.InMachine))
                    {
                        ShowSuccess();
                    }
                    AddState(PorterFilterState.InMachine);
                    HideEffect();
                    DeDynamicEffect();
                }
                else
                {
                    AddState(PorterFilterState.InMachine);
                    HideEffect();
                    DeDynamicEffect();
                }
            }

            // Clean-up hint chain. A cleaned filter moves the hint to the sponge, and an uncleaned
            // one re-hints itself and drops the knock box hint.
            ThemaMgr tm = GameMgr.GetInstance().nCurThema;
            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.CleanUp)
            {
                tm.GetHintObject(CleanUp_Info.GroupHead_Left).FinishEvent();
                if (GetCheckState(PorterCleanState.CleanPorter | PorterCleanState.ThrowCoffee))
                {
                    FinishEvent();
                    tm.GetHintObject(CleanUp_Info.CleanTable).FinishEvent();
                    tm.GetHintObject(CleanUp_Info.Sponge_Porter).OnHint();
                }
                else
                {
                    FinishEvent();
                    OnHint();
                    tm.GetHintObject(CleanUp_Info.KnockBox).FinishEvent();
                }
            }
        }
    }
    /// <summary>
    /// Snaps world position and rotation to the target. isReposit is cleared first.
    /// </summary>
    public void MoveObject(Transform pos)
    {
        isReposit = false;
        gameObject.transform.position = pos.position;
        gameObject.transform.rotation = pos.rotation;
    }

    /// <summary>
    /// Places the filter in the grinder. It is ignored while already at the grinder or during the
    /// 0.5 s cooldown that OutGrinder starts. InGrinder is added, with a particle, only on the
    /// first entry while the flag is clear.
    /// </summary>
    public void InGrinder(Transform pos)
    {
        Debug.Log("Current_outmachine_time : " + current_outmachine_time.ToString());
        if(!this.currentPos.Equals(PorterPos.Grinder) && current_outmachine_time <= 0.0f)
        {
            if(!GetCheckState(PorterFilterState.InGrinder))
            {
                AddState(PorterFilterState.InGrinder);
                ShowParticle();
            }
            currentPos = PorterPos.Grinder;
            grabbable.enabled = false;
            MoveObject(pos);
            GlueComponent();
            grabbable.enabled = true;
            HideEffect();
            DeDynamicEffect();
        }
    }
    /// <summary>
    /// Empties the basket for the next exam step. porterState returns to Idle, but
    /// porterScoreState, nTempingCnt and currentPos are left unchanged.
    /// </summary>
    public void InitEmptyCoffee(int nextStep)
    {
        this.porterState = PorterFilterState.Idle;
        this.nGetCoffee = 0;
        this.bClearTemping = false;
        this.objCoffee.SetActive(false);
        this.objCoffee.transform.localScale = Vector3.one;
        this.nExamStep = nextStep;
    }
    public void InitEmptyCoffee()
    {
        this.porterState = PorterFilterState.Idle;
        this.nGetCoffee = 0;
        this.bClearTemping = false;
        this.objCoffee.SetActive(false);
        this.objCoffee.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Counts knock-box taps while ThrowCoffee is unset. The 4th tap clears porterState, empties
    /// the basket and sets bKnockBox. Further taps return early.
    /// </summary>
    public void EmptyCoffee()
    {
        Debug.Log("EmptyCoffee CAll");
        if(!GetCheckState(PorterCleanState.ThrowCoffee))
        {
            if (nCurrentTouchedCnt >= MAX_THROW_COFFEE_CNT) return;
            nCurrentTouchedCnt++;
            if(nCurrentTouchedCnt >= MAX_THROW_COFFEE_CNT)
            {
                this.cleanState |= PorterCleanState.ThrowCoffee;
                this.porterState = PorterFilterState.Idle;
                ShowSuccess();
                this.nGetCoffee = 0;
                this.bKnockBox = true;
                this.bClearTemping = false;
                this.objCoffee.SetActive(false);
                this.objCoffee.transform.localScale = Vector3.one;

                // In Silsip mode the hint moves from the knock box to the sponge.
                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.KnockBox).FinishEvent();
                    GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.Sponge_Porter).OnHint();
                }
            }
        }

    }

    /// <summary>
    /// Counts sponge wipes while CleanPorter is unset. The 3rd wipe sets the flag and re-hints the
    /// filter. SetClear(true) runs on every call, including calls after the flag is set.
    /// </summary>
    public void CleanPorter()
    {
        if(!GetCheckState(PorterCleanState.CleanPorter))
        {
            if (nCurrentCleanedCnt >= MAX_CLEAN_CNT) return;
            nCurrentCleanedCnt++;
            if (nCurrentCleanedCnt >= MAX_CLEAN_CNT)
            {
                ShowSuccess();
                this.cleanState |= PorterCleanState.CleanPorter;
                GameMgr.GetInstance().nCurThema.GetHintObject(CleanUp_Info.Sponge_Porter).FinishEvent();
                OnHint();
            }
        }
        SetClear(true);
    }

    /// <summary>
    /// True only when seated at seat 0 or 1 with both ThrowCoffee and CleanPorter set.
    /// </summary>
    public bool GetCanClean()
    {
        PorterCleanState nInitState = PorterCleanState.CleanPorter | PorterCleanState.ThrowCoffee;
        return GetInMachine() && (cleanState & nInitState) == nInitState;
    }

    /// <summary>
    /// Adds one dose per call. The first call shows the coffee mesh and also resets the clean-up
    /// counters, cleanState and bKnockBox, starting a fresh cycle. The second call moves the mesh
    /// to the full position, resets the tamp count and sets GetCoffee. Once GetCoffee is set, calls
    /// return immediately.
    /// </summary>
    public void PutInCoffee()
    {
        if (GetCheckState(PorterFilterState.GetCoffee)) return;

        if (nGetCoffee == 0)
        {
            this.objCoffee.transform.localPosition = this.initCoffeePos[0];
            this.objCoffee.SetActive(true);
            nGetCoffee = 1;
            nCurrentTouchedCnt = 0;
            nCurrentCleanedCnt = 0;
            this.cleanState = PorterCleanState.Idle;
            bKnockBox = false;
        }
        else if(nGetCoffee <= MAX_GET_COFFEE_CNT)
        {
            this.objCoffee.transform.localPosition = initCoffeePos[nGetCoffee++];
            if(nGetCoffee == MAX_GET_COFFEE_CNT)
            {
                this.nTempingCnt = MAX_TEMPING_CNT;
                if(!GetCheckState(PorterFilterState.GetCoffee))
                {
                    ShowSuccess();
                }
                AddState(PorterFilterState.GetCoffee);

                if(bActiveEvent)
                {
                    DeDynamicEffect();
                }
            }
        }
    }

    /// <summary>
    /// Extraction can start only in seat 0 or 1, with the machine reporting that seat ready, a
    /// tamped puck, and no extraction running.
    /// </summary>
    private bool GetReadyInMachine()
    {
        int index = (int)this.currentPos;
        return GetInMachine() && machine.IsGetReadyInMachine(index) && this.bClearTemping && !isFillCup;
    }

    public bool GetClearTemping()
    {
        return this.bClearTemping;
    }

    /// <summary>
    /// Briefly turns off the machine collider for the current seat.
    /// </summary>
    public void CheckMachine()
    {
        StartCoroutine(this.CheckCollider());
    }

    /// <summary>
    /// Waits 0.125 s of unscaled time, so Time.timeScale does not affect the gap. currentPos is
    /// read both before and after the wait.
    /// </summary>
    IEnumerator CheckCollider()
    {
        machine.SetCollider((int)this.currentPos, false);
        yield return new WaitForSecondsRealtime(0.125f);
        machine.SetCollider((int)this.currentPos, true);
    }

    public delegate void callback(bool state);
    /// <summary>
    /// Toggle for the extraction button. If ready, it starts extraction and reports true to the
    /// callback. Otherwise it tries to stop and grade the running extraction from the ml that
    /// UtilProgress reports.
    /// </summary>
    public void FillInCup(callback callback)
    {
        if(GetReadyInMachine() && !isFillCup)
        {
            this.isFillCup = true;
            this.fCurTimer = 0f;
            this.cbButton = callback;
            this.objWater.SetActive(true);
            int index = (int)currentPos;
            if(-1 < index && index < 3)
            {
                GameMgr.GetInstance().CoffeeMachine_On(index);
            }
            cbButton(true);
            return;
        }
        else
        {
            int realCoffeeValue = utilProgress.GetML();
            // A stop request under 25 ml is ignored, so a running extraction continues. For
            // example, at 20 ml nothing happens.
            if (realCoffeeValue == 0 || realCoffeeValue < 25)
            {
                return;
            }
            isFillCup = false;
            fCurTimer = 0.0f;
            utilProgress.InitData();
            objWater.SetActive(false);
            objSteam.SetActive(false);
            int index = (int)currentPos;
            if (-1 < index && index < 3)
            {
                GameMgr.GetInstance().CoffeeMachine_Off(index);
            }
            if (cbButton != null)
            {
                cbButton(false);
            }

            cbButton = null;
            // In Game mode the basket is emptied here, and porterState becomes Idle. The
            // FillEspreso test below is then false, so only the ready-machine branch can follow.
            if(VRConfig.gamemode == (int)Game_Mode.Game)
            {
                if (realCoffeeValue != 0 && realCoffeeValue >= 25)
                {
                    InitEmptyCoffee();
                }
            }

            Debug.Log("Porter1");
            // FillEspreso already set: the shot is graded once. 25 to 34 ml counts as correct, and
            // 35 ml or more calls Fill_In_Cup on the seat instead. For example, 30 ml succeeds and
            // 40 ml goes to Fill_In_Cup. CompleteMachine is added either way.
            if (GetCheckState(PorterFilterState.FillEspreso))
            {
                Debug.Log("Porter2 FillEspreso");
                GameMgr gameMgr = GameMgr.GetInstance();
                ThemaMgr thm = gameMgr.nCurThema;
                if (!GetCheckState(PorterFilterState.CompleteMachine))
                {
                    if (!GetCheckState(PorterFilterState.CompleteMachine) && realCoffeeValue >= 25 && realCoffeeValue < 35)
                    {
                        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.ManualEspresso).ShowSuccess();
                        }
                        else if (VRConfig.gamemode >= (int)Game_Mode.Exam)
                        {
                            if (VRConfig.gamemode == (int)Game_Mode.Exam)
                            {
                                nPerfectGetCoffee[nExamStep]++;
                            }
                            if(index == 0)
                            {
                                GameMgr.GetInstance().GetHintObject(ObjectInfo.ManualEspresso).ShowParticle();
                            }
                            else
                            {
                                GameMgr.GetInstance().GetHintObject(ObjectInfo.ManualEspresso2).ShowParticle();
                            }
                        }
                    }
                    else
                    {
                        machine.Fill_In_Cup((int)currentPos, 1f);
                    }
                    AddState(PorterFilterState.CompleteMachine);
                }
                // In Silsip mode the next hint depends on the theme. Espresso goes straight to
                // Result, and Americano Ice checks whether the ice cup is already filled.
                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    switch (gameMgr.nCurThemaNo)
                    {
                        case (int)ThemaInfo.Espresso:
                            {
                                GameMgr.GetInstance().Result();
                            }
                            break;
                        case (int)ThemaInfo.Americano_Hot:
                        case (int)ThemaInfo.CaramelMacchiato:
                        case (int)ThemaInfo.CafeMocha:
                            {
                                gameMgr.GetHintObject(ObjectInfo.Cup_Hot).OnHint();
                            }
                            break;
                        case (int)ThemaInfo.Americano_Ice:
                            {
                                IceCup ice = (IceCup)thm.GetHintObject(AmericanoIce_Info.Cup_Ice);
                                if (ice.GetCheckState(IceCupState.FillIce_Cup))
                                {
                                    ice.OnHint();
                                }
                                else
                                {
                                    thm.GetHintObject(AmericanoIce_Info.IceSpoon).OnHint();
                                }
                            }
                            break;
                        case (int)ThemaInfo.Cappuccino:
                            {
                                gameMgr.GetHintObject(ObjectInfo.MilkBox).OnHint();
                            }
                            break;
                    }
                }
            }
            else if (machine.IsGetReadyInMachine((int)currentPos) && !GetCheckState(PorterFilterState.FillEspreso) && realCoffeeValue >= 25)
            {
                Debug.Log("Porter3 FillEspreso");
                AddState(PorterFilterState.FillEspreso);
                AddState(PorterFilterState.CompleteMachine);
                machine.Fill_In_Cup((int)currentPos, 1f);
                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    GameMgr gameMgr = GameMgr.GetInstance();
                    ThemaMgr thm = gameMgr.nCurThema;
                    switch (gameMgr.nCurThemaNo)
                    {
                        case (int)ThemaInfo.Espresso:
                            {
                                GameMgr.GetInstance().Result();
                            }
                            break;
                        case (int)ThemaInfo.Americano_Hot:
                        case (int)ThemaInfo.CaramelMacchiato:
                        case (int)ThemaInfo.CafeMocha:
                            {
                                gameMgr.GetHintObject(ObjectInfo.Cup_Hot).OnHint();
                            }
                            break;
                        case (int)ThemaInfo.Americano_Ice:
                            {
                                IceCup ice = (IceCup)thm.GetHintObject(AmericanoIce_Info.Cup_Ice);
                                if (ice.GetCheckState(IceCupState.FillIce_Cup))
                                {
                                    ice.OnHint();
                                }
                                else
                                {
                                    thm.GetHintObject(AmericanoIce_Info.IceSpoon).OnHint();
                                }
                            }
                            break;
                        case (int)ThemaInfo.Cappuccino:
                            {
                                gameMgr.GetHintObject(ObjectInfo.MilkBox).OnHint();
                            }
                            break;
                    }
                }
            }
            else
            {
                Debug.Log("PorterFilter here..");
                Debug.Log("currentPos : " + currentPos.ToString() + ", IsGetReadyInMachine : " + machine.IsGetReadyInMachine((int)currentPos).ToString());
                Debug.Log("FillEspreso state : " + (!GetCheckState(PorterFilterState.FillEspreso)).ToString());
                Debug.Log("coffe ml : " + realCoffeeValue.ToString());

            }
        }
        
    }

    /// <summary>
    /// Leaving the grinder starts the 0.5 s re-entry cooldown, but only if InGrinder was set.
    /// Gravity is re-enabled only when VRConfig.isServer is true.
    /// </summary>
    public void OutGrinder()
    {
        if(GetCheckState(PorterFilterState.InGrinder))
        {
            this.current_outmachine_time = MAX_IN_MACHINE_TIME;
        }
        RemoveState(PorterFilterState.InGrinder);
        DeDynamicEffect();
        currentPos = PorterPos.Idle;
        if (VRConfig.isServer)
        {
            rigid.useGravity = true;
        }
    }

    /// <summary>
    /// Unlike OutGrinder, this re-enables gravity whatever the value of VRConfig.isServer.
    /// </summary>
    public void OutMachine()
    {
        RemoveState(PorterFilterState.InMachine);
        DeDynamicEffect();
        currentPos = PorterPos.Idle;
        rigid.useGravity = true;
    }
    public void RestoreComponent()
    {
        currentPos = PorterPos.Idle;
        if (VRConfig.isServer)
        {
            rigid.useGravity = true;
        }

    }

    /// <summary>
    /// Pulls the filter off a group head. The animation is stopped, and calls within 0.5 s of an
    /// earlier one return early. "SetEarnComponent" is invoked by name, so renaming that method
    /// silently breaks the reset.
    /// </summary>
    public void EarnComponent()
    {
        ani.Stop();
        SetAnimation(false);
        if(!isEarnComponent)
        {
            this.isEarnComponent = true;
            Invoke("SetEarnComponent", 0.5f);
        }
        else
        {
            return;
        }
        Debug.Log("PorterFilter EarnComponent : kinematic : " + rigid.isKinematic.ToString());
        // On a client, while curHand is set, the filter is made kinematic.
        if (!VRConfig.isServer && curHand != null)
        {
            Debug.Log("PorterFilter EarnComponent curHand not null");
            rigid.isKinematic = true;
            Debug.Log("porter ani enable : " + GetAnimation().ToString());
        }
        // The first separation scores: ShowSuccess is called, or ShowParticle in clean-up, once
        // per porterScoreState. Later separations show only the particle, and hints are refreshed
        // again only in clean-up.
        if (!GetCheckState(PorterFilterState.Seperate))
        {
            if(!GetCheckScoreState(PorterFilterState.Seperate))
            {
                if (GameMgr.GetInstance().nCurThemaNo != (int)ThemaInfo.CleanUp) ShowSuccess();
                else ShowParticle();
            }
            AddState(PorterFilterState.Seperate);
            if (bActiveEvent)
            {
                HideEffect();
                DynamicEffect();
            }
        }
        else
        {
            ShowParticle();
            if(GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.CleanUp)
            {
                HideEffect();
                DynamicEffect();
            }
        }
    }

    public void ReleaseComponent()
    {
        this.rigid.isKinematic = true;
        Debug.Log("Release currentPos : " + currentPos.ToString());
    }

    /// <summary>
    /// DetachObject runs before the filter is locked kinematic with gravity off. ReleaseComponent
    /// then sets kinematic again and logs the position.
    /// </summary>
    public void GlueComponent()
    {
        DetachObject();
        this.rigid.isKinematic = true;
        this.rigid.useGravity = false;
        Debug.Log("Glue currentPos : " + currentPos.ToString());
        ReleaseComponent();
    }

    public void PlayEffect(int idx)
    {
        GameMgr.GetInstance().PlayEffect(idx);
    }

    private void SetEarnComponent()
    {
        isEarnComponent = false;
    }

    /// <summary>
    /// Bit flags combined with OR in cleanState. Idle is bit 1, not zero, so it stays set after the
    /// other flags are added.
    /// </summary>
    public enum PorterCleanState
    {
        Idle = 1,
        ThrowCoffee = 2,
        CleanPorter = 4
    };
    /// <summary>
    /// Values double as machine seat indices. Only 0 and 1 count as in-machine, and -1 is excluded
    /// by the range checks.
    /// </summary>
    public enum PorterPos
    {
        Idle = -1,
        Machine_Left = 0,
        Machine_Right = 1,
        Grinder = 2
    };

    /// <summary>
    /// True when every bit of flag is set in cleanState. Passing a PorterCleanState value selects
    /// this overload over the object overload.
    /// </summary>
    public bool GetCheckState(PorterCleanState flag)
    {
        Debug.Log("Here");
        return (this.cleanState & flag) == flag;
    }

    /// <summary>
    /// Unboxes flag as PorterFilterState and returns true only when all of its bits are set. A
    /// combined flag therefore requires every step in it.
    /// </summary>
    public bool GetCheckState(object flag)
    {
        PorterFilterState checkState = (PorterFilterState)flag;
        return (this.porterState & checkState) == checkState;
    }

    /// <summary>
    /// The same test against porterScoreState, which answers whether a step was ever reached, even
    /// if it was later removed.
    /// </summary>
    public bool GetCheckScoreState(object flag)
    {
        PorterFilterState checkState = (PorterFilterState)flag;
        return (this.porterScoreState & checkState) == checkState;
    }

    /// <summary>
    /// Clears the given bits from porterState only. Values of any other type, such as
    /// PorterCleanState, are ignored.
    /// </summary>
    public void RemoveState(object flag)
    {
        if (flag.GetType() == typeof(PorterFilterState))
        {
            this.porterState = ~((PorterFilterState)flag) & (this.porterState);
        }
    }
    /// <summary>
    /// Sets the bits in both porterState and porterScoreState. Values that are not
    /// PorterFilterState are ignored, so cleanState is updated directly with OR instead.
    /// </summary>
    public void AddState(object flag)
    {
        if (flag.GetType() == typeof(PorterFilterState))
        {
            this.porterState |= (PorterFilterState)flag;
            this.porterScoreState |= (PorterFilterState)flag;
        }
    }
}
