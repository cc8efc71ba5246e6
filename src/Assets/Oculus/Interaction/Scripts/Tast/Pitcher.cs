/*
 * Models a milk pitcher in a coffee-making scene, where milk is poured in, steamed at a nozzle and
 * then poured out, with flag sets tracking each step. Fill_Milk_In_Pitcher raises the liquid to a
 * fill height of 0.08. The WaitSteaming coroutine then raises it towards 0.14 while the steam
 * conditions hold, and DeductionCondition lowers it back to zero and resets the fill and steam
 * state. Progress lives in pitcherState and pitcherScoreState; AddState sets both, but RemoveState
 * clears only the first, so a step is rewarded only once. DynamicEffect reads these flags and the
 * current theme to show the next hint, and DeDynamicEffect finishes those hints and then runs
 * DynamicEffect again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pitcher : ThrowObject_Liquid {
    /// <summary>
    /// Cached in DynamicInfo. Each steam step calls SetData on it and emptying the pitcher calls
    /// InitData, so it must be set before the coroutine fills anything.
    /// </summary>
    UtilProgress utilProgress = null;
    
    [SerializeField] private GameObject objSteamEffect = null;
    [SerializeField] private GameObject objBubble = null;
    [SerializeField] private GameObject objBaseMilk = null;
    [SerializeField] protected GameObject objMilk = null;
    [SerializeField] private GameObject objSteamMilk = null;
    /// <summary>
    /// Index 1 is assigned to render once the steamed milk reaches full height, so the array needs
    /// at least two entries.
    /// </summary>
    [SerializeField] private Material[] arrMat = null;
    [SerializeField] private Renderer render = null;

    /// <summary>
    /// Changed only when AddState or RemoveState receive a flag whose runtime type is not
    /// PitcherState.
    /// </summary>
    [CEnumFlags]
    PitcherStudyState pitcherStudyState = default;

    [CEnumFlags]
    PitcherState pitcherState = default;

    /// <summary>
    /// AddState sets this alongside pitcherState, but RemoveState never clears it, so it keeps
    /// every flag ever reached. The success and particle checks use it to reward a step only the
    /// first time.
    /// </summary>
    [CEnumFlags]
    PitcherState pitcherScoreState = default;

    /// <summary>
    /// Counts coroutine ticks spent in the bubble phase. Once it reaches MAX_BUBBLE_CNT (10 ticks,
    /// about half a second), the bubble is hidden. Nothing in this class resets it.
    /// </summary>
    [HideInInspector] public int nBubbleCnt = 0;
    private const int MAX_BUBBLE_CNT = 10;

    [HideInInspector] public bool isDensity = false;

    [SerializeField] SteamNozzle nozzle = null;
    [SerializeField] Sponge sponge = null;


    [HideInInspector] public bool isFill = false;
    [HideInInspector] public bool bInBubble = false;
    [HideInInspector] public bool bInNozzle = false;

    bool isPitcherSteaming = false;

    [SerializeField] protected GameObject objLiquid = null;
    [SerializeField] private GameObject objRaycast = null;

    /// <summary>
    /// Counts steam ticks from 0 to MAX_STEAM_COUNT. It drives both the steamed milk's alpha and
    /// its height, and it is reset to zero when the pitcher empties.
    /// </summary>
    int nSteamCnt = 0;
    private const int MAX_STEAM_COUNT = 100;

    protected override void DynamicInfo()
    {
        SettingType(LiquidType.Milk);
        // UtilProgress is cached before the coroutine starts, because steam ticks call
        // utilProgress.SetData.
        utilProgress = GetComponent<UtilProgress>();
        // The coroutine polls every 0.05 seconds of real time for as long as the object stays
        // active.
        StartCoroutine(WaitSteaming());
        InitLiquid();
    }

    public override void OnHint()
    {
        // Runs the base hint first; if the pitcher is attached, it then chains to the hint for the
        // next step.
        base.OnHint();
        if (isAttach)
            DynamicEffect();
    }

    public override void AttachEffect()
    {
        // PickPitcher is set before DynamicEffect runs, so the hint logic sees the pitcher as
        // held.
        AddState(PitcherState.PickPitcher);
        if (bActiveEvent)
        {
            HideEffect();
            DynamicEffect();
        }
    }

    /// <summary>
    /// Checks the furthest stage first: CompleteSteaming, then CompleteFilledMilk, then picking up
    /// the pitcher, then picking up milk. Only the first matching branch can fire a hint.
    /// </summary>
    public override void DynamicEffect()
    {
        GameMgr pMgr = GameMgr.GetInstance();

        // Hints exist only in Silsip mode; every other mode returns before any hint is shown.
        if (VRConfig.gamemode != (int)Game_Mode.Silsip)
            return;
        
        if (GetCheckState(PitcherState.CompleteSteaming))
        {
            // Steaming is done but the pitcher has been set down, so the pitcher itself is
            // highlighted.
            if (GetCheckState(PitcherState.PickPitcher) == false)
            {
                ShowEffect();
                return;
            }

            // The lever is still on after steaming, so the hint points back to the steam lever.
            if (GetCheckState(PitcherState.Lever_On) == true)
            {
                pMgr.GetHintObject(ObjectInfo.SteamLever).OnHint();
                return;
            }

            // Otherwise the hint points at the theme's pour target. Themes not listed here get no
            // hint.
            switch (pMgr.nCurThemaNo)
            {
                case (int)ThemaInfo.Cappuccino:
                    pMgr.nCurThema.Show_FillHint();
                    break;

                case (int)ThemaInfo.CafeMocha:
                    pMgr.nCurThema.GetHintObject(CafeMocha_Info.Fill_MugCup).OnHint();
                    break;

                case (int)ThemaInfo.CaramelMacchiato:
                    pMgr.nCurThema.GetHintObject(CaramelM_Info.Fill_MugCup).OnHint();
                    break;
            }
        }
        else if (GetCheckState(PitcherState.CompleteFilledMilk))
        {
            int nThema = pMgr.nCurThemaNo;
            if (GetCheckState(PitcherState.PickPitcher))
            {
                // Nozzle hints apply in the Steaming theme only after both test flags are set. In
                // other themes they apply only for theme numbers from Cappuccino to CafeMocha
                // inclusive.
                bool bNozzleHint;
                if (nThema == (int)ThemaInfo.Steaming)
                    bNozzleHint = GetCheckState(PitcherState.Test_CheckLever) && GetCheckState(PitcherState.Test_LevelClean);
                else
                    bNozzleHint = nThema >= (int)ThemaInfo.Cappuccino && nThema <= (int)ThemaInfo.CafeMocha;

                if (bNozzleHint)
                {
                    // Hints follow the nozzle sequence in order: raise the pipe, place the
                    // pitcher, then work the lever. The lever hint also shows once NozzleDensity
                    // is set, even while the lever is on.
                    if (GetCheckState(PitcherState.Nozzle_Up) == false)
                    {
                        pMgr.GetHintObject(ObjectInfo.Espresso_pipeL).OnHint();
                    }
                    else if (GetCheckState(PitcherState.Pitcher_in_Nozzle) == false)
                    {
                        pMgr.GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).OnHint();
                    }
                    else if (GetCheckState(PitcherState.Lever_On) == false || GetCheckState(PitcherState.NozzleDensity) == true)
                    {
                        pMgr.GetHintObject(ObjectInfo.SteamLever).OnHint();
                    }
                }
            }
            else if(GetCheckState(PitcherState.PickPitcher) == false)
            {
                // With the pitcher set down in the Steaming theme, hints follow the test steps.
                // The lever check comes first, then cleaning: the sponge is hinted, or the trigger
                // effect once PickHangju is set.
                if (nThema == (int)ThemaInfo.Steaming)
                {
                    if (GetCheckState(PitcherState.Test_CheckLever) == false)
                    {
                        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                            pMgr.GetHintObject(ObjectInfo.SteamLever).OnHint();
                    }
                    else if (GetCheckState(PitcherState.Test_LevelClean) == false)
                    {
                        if (GetCheckState(PitcherState.PickHangju) == true)
                            pMgr.GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).OnHint();
                        else
                            pMgr.GetHintObject(ObjectInfo.Sponge).OnHint();
                    }
                    else if (GetCheckState(PitcherState.Test_CheckLever | PitcherState.Test_LevelClean) == true && GetCheckState(PitcherState.Steaming) == false)
                    {
                        if (GetCheckState(PitcherState.Nozzle_Up) == false)
                            pMgr.GetHintObject(ObjectInfo.Espresso_pipeL).OnHint();
                        else
                            OnHint();
                    }
                }
                else if (nThema >= (int)ThemaInfo.Cappuccino && nThema <= (int)ThemaInfo.CafeMocha)
                {
                    OnHint();
                }
            }
        }
        else if (GetCheckState(PitcherState.PickPitcher) == false)
        {
            // Before any milk is filled, the order is: pick up the pitcher, then the milk box,
            // then pour at the pitcher effect.
            OnHint();
        }
        else if (GetCheckState(PitcherState.PickMilk) == false)
        {
            GameMgr.GetInstance().GetHintObject(ObjectInfo.MilkBox).OnHint();
        }
        else 
        {
            GameMgr.GetInstance().GetHintObject(ObjectInfo.PitcherEffect).OnHint();
        }

    }

    public override void DetachEffect()
    {
        // PickPitcher is cleared first, so DeDynamicEffect and its final DynamicEffect see the
        // pitcher as released.
        RemoveState(PitcherState.PickPitcher);
        DeDynamicEffect();
    }

    /// <summary>
    /// Mirrors DynamicEffect's branches to finish the hints it may have shown, then calls
    /// DynamicEffect to show the current one. Does nothing unless bActiveEvent is set.
    /// </summary>
    public override void DeDynamicEffect()
    {
        if (bActiveEvent == true)
        {
            GameMgr pMgr = GameMgr.GetInstance();
            // Once Fill_Cup_Milk is set, effects are hidden and the method returns without running
            // DynamicEffect again.
            if (GetCheckState(PitcherState.Fill_Cup_Milk))
            {
                HideEffect();
                return;
            }

            if (GetCheckState(PitcherState.CompleteSteaming))
            {
                if (GetCheckState(PitcherState.Lever_On))
                {
                    pMgr.GetHintObject(ObjectInfo.SteamLever).FinishEvent();
                }
                else
                {
                    switch (pMgr.nCurThemaNo)
                    {
                        case (int)ThemaInfo.Cappuccino:
                            pMgr.nCurThema.Hide_FillHint();
                            break;

                        case (int)ThemaInfo.CafeMocha:
                            pMgr.nCurThema.GetHintObject(CafeMocha_Info.Fill_MugCup).FinishEvent();
                            break;

                        case (int)ThemaInfo.CaramelMacchiato:
                            pMgr.nCurThema.GetHintObject(CaramelM_Info.Fill_MugCup).FinishEvent();
                            break;
                    }
                }
            }
            else if (GetCheckState(PitcherState.CompleteFilledMilk))
            {
                int nThema = pMgr.nCurThemaNo;
                if (GetCheckState(PitcherState.PickPitcher))
                {
                    bool bNozzleHint;
                    if (nThema == (int)ThemaInfo.Steaming)
                        bNozzleHint = GetCheckState(PitcherState.Test_CheckLever) && GetCheckState(PitcherState.Test_LevelClean);
                    else
                        bNozzleHint = nThema >= (int)ThemaInfo.Cappuccino && nThema <= (int)ThemaInfo.CafeMocha;

                    if (bNozzleHint)
                    {
                        if (GetCheckState(PitcherState.Nozzle_Up) == false)
                        {
                            pMgr.GetHintObject(ObjectInfo.Espresso_pipeL).FinishEvent();
                            pMgr.GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
                        }
                        else if (GetCheckState(PitcherState.Pitcher_in_Nozzle) == false)
                        {
                            pMgr.GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
                            pMgr.GetHintObject(ObjectInfo.SteamLever).FinishEvent();
                        }
                        else if (GetCheckState(PitcherState.Lever_On) == false)
                        {
                            pMgr.GetHintObject(ObjectInfo.SteamLever).FinishEvent();
                        }
                    }
                }
                else if (GetCheckState(PitcherState.PickPitcher) == false)
                {
                    // In the Steaming theme, the nozzle hints are hidden only when both test flags
                    // are set and Steaming is clear. For the Cappuccino to CafeMocha range,
                    // Steaming being clear is enough.
                    bool bHideNozzleHint = false;
                    if (nThema == (int)ThemaInfo.Steaming)
                    {
                        if (GetCheckState(PitcherState.Test_CheckLever) == false)
                        {
                            pMgr.GetHintObject(ObjectInfo.SteamLever).FinishEvent();
                        }
                        else if (GetCheckState(PitcherState.Test_LevelClean) == false)
                        {
                            if (GetCheckState(PitcherState.PickHangju) == true)
                            {
                                pMgr.GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
                            }
                            else
                            {
                                pMgr.GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
                                pMgr.GetHintObject(ObjectInfo.Sponge).FinishEvent();
                            }
                        }
                        else
                        {
                            bHideNozzleHint = GetCheckState(PitcherState.Test_CheckLever | PitcherState.Test_LevelClean) == true && GetCheckState(PitcherState.Steaming) == false;
                        }
                    }
                    else if (nThema >= (int)ThemaInfo.Cappuccino && nThema <= (int)ThemaInfo.CafeMocha)
                    {
                        bHideNozzleHint = GetCheckState(PitcherState.Steaming) == false;
                    }

                    if (bHideNozzleHint)
                    {
                        if (GetCheckState(PitcherState.Nozzle_Up) == false)
                        {
                            pMgr.GetHintObject(ObjectInfo.Espresso_pipeL).FinishEvent();
                            HideEffect();
                            pMgr.GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
                        }
                        else
                        {
                            HideEffect();
                            pMgr.GetHintObject(ObjectInfo.Espresso_pipeL).FinishEvent();
                            pMgr.GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
                        }
                    }
                }
            }
            else if (GetCheckState(PitcherState.PickMilk) == false)
            {
                // Milk has not been picked yet, so every hint object this class drives is
                // finished.
                GameMgr.GetInstance().GetHintObject(ObjectInfo.MilkBox).FinishEvent();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.PitcherEffect).FinishEvent();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.Espresso_pipeL).FinishEvent();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.Sponge).FinishEvent();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamLever).FinishEvent();
            }
            else if (GetCheckState(PitcherState.PickPitcher) == false)
            {
                HideEffect();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.PitcherEffect).FinishEvent();
            }
            else
            {
                HideEffect();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.MilkBox).FinishEvent();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.PitcherEffect).FinishEvent();
            }
            // Re-evaluates the hints, so the one matching the new state shows after the old ones
            // are finished.
            DynamicEffect();
        }
    }

    protected override void PlayLiquidSound()
    {
        GameMgr.GetInstance().PlayPitcherMilk();
    }

    protected override void StopLiquidSound()
    {
        GameMgr.GetInstance().StopPitcherMilk();
    }

    /// <summary>
    /// Liquid height is objLiquid's local z. This returns true while isFloor is set and that height
    /// is above zero.
    /// </summary>
    protected override bool LoopCondition()
    {
        Vector3 position = objLiquid.transform.localPosition;
        return isFloor && position.z > 0f;
    }

    /// <summary>
    /// Lowers the liquid by 0.00045 per call. Once the height is within 0.001 of zero, it snaps to
    /// 0 and the pitcher is reset. From the full steamed height of 0.14, this takes about 309
    /// calls.
    /// </summary>
    protected override void DeductionCondition()
    {
        Vector3 position = objLiquid.transform.localPosition;
        // Example: at z = 0.0008, 0.0008 - 0.001 is below zero, so the height becomes exactly 0
        // instead of going negative.
        if (position.z - 0.001f <= 0f)
        {

            position.z = 0f;
            objMilk.SetActive(false);
            objBaseMilk.SetActive(false);
            nSteamCnt = 0;
            // Clearing isFill lets Fill_Milk_In_Pitcher add milk again.
            isFill = false;
            isDensity = false;
            StopLiquidSound();

            // Modes numbered above Silsip also clear the pitcher's own fill and density flags.
            if (VRConfig.gamemode > (int)Game_Mode.Silsip)
            {
                RemoveState(PitcherState.CompleteFilledMilk);
                RemoveState(PitcherState.NozzleDensity);
            }

            // In Silsip and higher modes, unless GameMgr reports Fill_Cup_Milk, its flags are
            // rolled back and the progress display is reset. The first branch needs both
            // CompleteFilledMilk and CompleteSteaming, and it also clears Steaming.
            if (VRConfig.gamemode >= (int)Game_Mode.Silsip && GameMgr.GetInstance().GetCheckState(PitcherState.Fill_Cup_Milk) == false)
            {
                if (GameMgr.GetInstance().GetCheckState(PitcherState.CompleteFilledMilk | PitcherState.CompleteSteaming) == true)
                {
                    GameMgr.GetInstance().RemoveState(PitcherState.CompleteFilledMilk | PitcherState.Steaming | PitcherState.CompleteSteaming);

                    if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                        GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DeDynamicEffect();

                    utilProgress.InitData();
                }
                else if (GameMgr.GetInstance().GetCheckState(PitcherState.CompleteFilledMilk) == true)
                {
                    GameMgr.GetInstance().RemoveState(PitcherState.CompleteFilledMilk);

                    if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                        GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DeDynamicEffect();

                    utilProgress.InitData();
                }
            }
        }
        else
        {
            position.z -= 0.00045f;
        }
        // The position is written back in both branches, because a Vector3 read from localPosition
        // is a copy.
        objLiquid.transform.localPosition = position;
    }

    /// <summary>
    /// WaitForSecondsRealtime keeps this polling even when timeScale is zero. The do-while checks
    /// activeSelf only after each tick, and the loop ends once the object is inactive.
    /// </summary>
    IEnumerator WaitSteaming()
    {
        nSteamCnt = 0;
        do
        {
            yield return new WaitForSecondsRealtime(0.05f);
            // In Silsip mode, ticks are skipped once NozzleDensity is set, which freezes steaming
            // at full height. In other modes the ticks continue, but Fill_In_The_Pitcher_Steaming
            // returns early at full height.
            if (VRConfig.gamemode != (int)Game_Mode.Silsip || !GetCheckState(PitcherState.NozzleDensity))
            {
                if (GetCheckState(PitcherState.CompleteFilledMilk))
                {
                    Debug.Log("CompleteFilledMilk");
                }
                if (GetCheckState(PitcherState.Pitcher_in_Nozzle))
                {
                    Debug.Log("Pitcher_in_Nozzle");
                }
                if (GetCheckState(PitcherState.Lever_On))
                {
                    Debug.Log("Lever_On");
                }
                if (GetCheckState(PitcherState.Nozzle_Up))
                {
                    Debug.Log("Nozzle_Up");
                }
                // GetCheckState requires every flag in the mask. Steam advances only with milk
                // filled, the pitcher in the nozzle and the lever on, and only until
                // CompleteSteaming is set.
                if (GetCheckState(PitcherState.CompleteFilledMilk | PitcherState.Pitcher_in_Nozzle | PitcherState.Lever_On)
                    && GetCheckState(PitcherState.CompleteSteaming) == false)
                {
                    int nCurThemaNo = GameMgr.GetInstance().nCurThemaNo;
                    switch (nCurThemaNo)
                    {
                        case (int)ThemaInfo.Steaming:
                        case (int)ThemaInfo.Cappuccino:
                        case (int)ThemaInfo.CaramelMacchiato:
                        case (int)ThemaInfo.CafeMocha:
                            // Steaming is added once. ShowSuccess fires only if the score state
                            // has never held that flag.
                            if (GetCheckState(PitcherState.Steaming) == false)
                            {
                                if (GetCheckScoreState(PitcherState.Steaming) == false)
                                {
                                    ShowSuccess();
                                }
                                AddState(PitcherState.Steaming);
                            }
                            break;
                    }

                    // During the bubble phase, the bubble shows in place of steaming for 10 ticks.
                    // On the next tick the bubble is hidden and bInBubble cleared, so steaming
                    // resumes on the tick after that.
                    if (bInBubble)
                    {
                        if (nBubbleCnt >= MAX_BUBBLE_CNT)
                        {
                            bInBubble = false;
                            objBubble.SetActive(false);
                        }
                        else
                        {
                            nBubbleCnt++;
                            objBubble.SetActive(true);
                        }
                    }
                    else
                    {
                        objSteamMilk.SetActive(true);
                        objSteamEffect.SetActive(true);
                        if (nSteamCnt < MAX_STEAM_COUNT)
                        {
                            nSteamCnt++;
                            float alpha = nSteamCnt / 100.0f;
                            Color col = new Color(0.9f, 0.9f, 0.9f, 1f);
                            col.a = alpha;
                            // Assigning through render.material gives this renderer its own
                            // material instance, which then fades in as alpha rises.
                            render.material.SetColor("_Color", col);

                            // Height is 0.08 + alpha * 0.06. Count 33 gives 0.0998 and shows base
                            // milk, count 34 gives 0.1004 and shows steamed milk, and count 100
                            // gives 0.14, full height.
                            Fill_In_The_Pitcher_Steaming(3, alpha * 0.06f);
                        }
                    }
                }
            }
        } while (gameObject.activeSelf);
    }

    /// <summary>
    /// Sets the height directly to 0.08 + value instead of adding to it. Does nothing once the
    /// height has reached 0.14.
    /// </summary>
    public void Fill_In_The_Pitcher_Steaming(int type, float value)
    {
        Vector3 position = objLiquid.transform.localPosition;
        if (position.z >= 0.14f)
        {
            return;
        }

        // Starting from Vector3.forward zeroes x and y, so only z carries the new height.
        position = Vector3.forward;
        position.z = value + 0.08f;

        // Below 0.1 the base milk object shows; at 0.1 or above, the steamed milk object shows.
        if (position.z >= 0.1f)
        {
            objBaseMilk.SetActive(false);
            objMilk.SetActive(true);
        }
        else
        {
            objMilk.SetActive(false);
            objBaseMilk.SetActive(true);
        }
        objLiquid.transform.localPosition = position;

        utilProgress.SetData();

        // The first time the height reaches 0.14 (NozzleDensity still clear), the material swaps
        // to arrMat[1], density is marked, NozzleDensity is set and hints are refreshed. In Silsip
        // mode the particle plays only if NozzleDensity was never scored.
        if (position.z >= 0.14f)
        {
            if (!GetCheckState(PitcherState.NozzleDensity))
            {
                render.material = arrMat[1];
                isDensity = true;
                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    if (!GetCheckScoreState(PitcherState.NozzleDensity))
                        ShowParticle();
                }
                else
                    ShowParticle();

                AddState(PitcherState.NozzleDensity);
                DynamicEffect();
            }
        }
    }

    /// <summary>
    /// Adds 0.001 height per call up to 0.08, so filling from empty takes 80 calls. After isFill is
    /// set, the method returns at once; only DeductionCondition clears isFill.
    /// </summary>
    public void Fill_Milk_In_Pitcher()
    {
        if (isFill == true)
            return;

        // Pouring always shows the base milk object and hides the steamed one.
        if (objBaseMilk.activeSelf == false)
        {
            objMilk.SetActive(false);
            objBaseMilk.SetActive(true);
        }

        Vector3 position = objLiquid.transform.localPosition;
        // Example: at z = 0.0795, adding 0.001 would pass 0.08, so the height is clamped to
        // exactly 0.08.
        if (position.z + 0.001f >= 0.08f)
        {
            position.z = 0.08f;
        }
        else
        {
            position.z += 0.001f;
        }

        objLiquid.transform.localPosition = position;

        if (position.z >= 0.08f)
        {
            if (isFill == false)
            {
                isFill = true;
                // Silsip mode plays ShowSuccess only the first time CompleteFilledMilk is scored.
                // Other modes play the particle on every fill.
                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    if (GetCheckScoreState(PitcherState.CompleteFilledMilk) == false)
                        ShowSuccess();
                }
                else
                    ShowParticle();

                // The flag is added before DynamicEffect runs, so the hint moves on to the
                // steaming steps.
                AddState(PitcherState.CompleteFilledMilk);
                HideEffect();

                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.PitcherEffect).FinishEvent();
                }

                DynamicEffect();
            }
        }
    }

    public void OutInNozzle()
    {
        bInNozzle = false;
        // Clearing bInBubble here also ends any bubble phase in the coroutine on its next tick.
        bInBubble = false;
        objSteamEffect.SetActive(false);
    }

    public void SetBubble(bool state)
    {
        objBubble.SetActive(state);
    }
    
    /// <summary>
    /// Returns true only when every bit of flag is set, so GetCheckState(A | B) is false if either
    /// A or B is missing. A zero flag always returns true.
    /// </summary>
    public bool GetCheckState(object flag)
    {
        PitcherState state = (PitcherState)flag;
        if ((pitcherState & state) == state)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Uses the same all-bits test against pitcherScoreState, which keeps flags even after
    /// RemoveState.
    /// </summary>
    public bool GetCheckScoreState(object flag)
    {
        PitcherState state = (PitcherState)flag;
        if ((pitcherScoreState & state) == state)
            return true;
        else
            return false;
    }

    /// <summary>
    /// The runtime type of flag picks the set: a PitcherState clears bits in pitcherState only, and
    /// any other value is cast to PitcherStudyState.
    /// </summary>
    public void RemoveState(object flag)
    {
        if (flag.GetType() == typeof(PitcherState))
            pitcherState = pitcherState & ~(PitcherState)flag;
        else
            pitcherStudyState = pitcherStudyState & ~(PitcherStudyState)flag;

    }

    /// <summary>
    /// PitcherState flags go into both pitcherState and pitcherScoreState; any other value is cast
    /// to PitcherStudyState.
    /// </summary>
    public void AddState(object flag)
    {
        if (flag.GetType() == typeof(PitcherState))
        {
            pitcherState = pitcherState | (PitcherState)flag;
            pitcherScoreState = pitcherScoreState | (PitcherState)flag;
        }
        else
            pitcherStudyState = pitcherStudyState | (PitcherStudyState)flag;
    }
}
