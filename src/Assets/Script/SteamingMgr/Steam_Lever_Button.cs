/*
 * Handles the steam lever. Each grab toggles the shared Lever_On pitcher flag, rotates the lever
 * to its on or off pose and tells the nozzle to start or stop steam. In the Steaming theme, one
 * switch on and then off records Test_CheckLever. After that, switching off once milk steaming and
 * wand cleaning are both done completes steaming one time and reports the result or hints the
 * pitcher. bHeatedNozzle latches true on the first grab outside Learning, and Danger_Trigger reads
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using Oculus.Interaction;
using UnityEngine;

public class Steam_Lever_Button : ThrowObject_Button
{
    [SerializeField]
    private GameObject[] objHoverEffects;

    [CEnumFlags]
    private SteamLeverState leverState = SteamLeverState.Idle;

    [SerializeField]
    private SteamNozzle nozzle;
    [SerializeField]
    private Pitcher pitcher;

    [SerializeField]
    private Sponge sponge;

    /// <summary>
    /// Seconds of real time per delay step; WaitEffect waits four steps, which is 2 seconds.
    /// </summary>
    private const float MAX_TIME_DELAY = 0.50f;
    public bool isSwitch;

    private bool isTouch;
    private bool bHeatedNozzle;
    /// <summary>
    /// Counts switches during the check step: switching on makes it 1, and the following switch off
    /// makes it 2, which passes the check.
    /// </summary>
    private int nSwitchCount;

    IEnumerator TouchDelay()
    {
        yield return new WaitForSecondsRealtime(MAX_TIME_DELAY);

        isTouch = false;
    }

    IEnumerator WaitEffect()
    {
        // Only the first switch hides the effect; isTouch stays true for four delay steps (2
        // seconds of real time) before the effect returns.
        if (nSwitchCount == 1)
        {
            HideEffect();
            isTouch = true;

            for (int i = 0; i < 4; i++)
            {
                yield return new WaitForSecondsRealtime(MAX_TIME_DELAY);
            }

            isTouch = false;

            ShowEffect();
        }

    }


    public override void OnHint()
    {
        if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            ShowGuide();
        }

        base.OnHint();
    }

    public override void HideGuide()
    {
        base.HideGuide();

        FinishEvent();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord(11);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.AutoEspresso).OnHint();
    }

    public override void AttachEffect()
    {
        isAttach = false;

        // In Learning a grab only advances or fails the guide; the lever does not move and
        // Lever_On is not changed.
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

        Vector3 value = Vector3.zero;

        if (bHeatedNozzle == false)
        {
            bHeatedNozzle = true;
        }

        if (GameMgr.GetInstance().GetCheckState(PitcherState.Lever_On) == false)
        {
            GameMgr.GetInstance().AddState(PitcherState.Lever_On);

            if (bActiveEvent)
            {
                FinishEvent();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();
            }

            // The on pose is -30 degrees about the local X axis; off resets to identity.
            value.x = -30;

            this.gameObject.transform.localRotation = Quaternion.Euler(value);

            // Lever_On is set before this call because SetSteam reads it to decide whether to
            // steam into a seated pitcher.
            nozzle.SetSteam(true);

            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Steaming)
            {
                if(GameMgr.GetInstance().GetCheckState(PitcherState.Test_CheckLever) == false)
                {
                    // Each switch on before the check passes shows success on the SteamLever hint
                    // object.
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamLever).ShowSuccess();
                    nSwitchCount++;

                    if (nSwitchCount == 1)
                    {
                        StartCoroutine(WaitEffect());
                    }
                }
            }
        }
        else
        {
            GameMgr.GetInstance().RemoveState(PitcherState.Lever_On);
            this.gameObject.transform.localRotation = Quaternion.identity;

            nozzle.SetSteam(false);

            ThemaInfo nThemaInfo = (ThemaInfo)GameMgr.GetInstance().nCurThemaNo;

            switch (nThemaInfo)
            {
                case ThemaInfo.Steaming:

                    if (GameMgr.GetInstance().GetCheckState(PitcherState.Test_CheckLever))
                    {
                        // The combined mask passes only when all three test flags are set;
                        // CompleteSteaming stops completion from running twice.
                        if (GameMgr.GetInstance().GetCheckState(PitcherState.Test_CheckLever | PitcherState.Test_MilkSteaming | PitcherState.Test_LevelClean))
                        {
                            if (GameMgr.GetInstance().GetCheckState(PitcherState.CompleteSteaming) == false)
                            {
                                GameMgr.GetInstance().AddState(PitcherState.CompleteSteaming);
                                FinishEvent();
                                ShowSuccess();
                                GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).FinishEvent();
                                GameMgr.GetInstance().Result();
                            }
                        }
                        else if (GameMgr.GetInstance().GetCheckState(PitcherState.Test_LevelClean) == false)
                        {
                            // When cleaning is not yet done, an active event advances the pitcher
                            // hint toward it; when cleaning is done but milk steaming is not, the
                            // effect is only hidden.
                            if (bActiveEvent == true)
                            {
                                GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();
                            }
                        }
                        else
                        {
                            HideEffect();
                        }
                    }
                    else
                    {
                        nSwitchCount++;

                        if (nSwitchCount == 2)
                        {
                            ShowSuccess();
                            GameMgr.GetInstance().AddState(PitcherState.Test_CheckLever);
                            FinishEvent();
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();
                        }
                    }

                    break;
                case ThemaInfo.ShotEx1:
                case ThemaInfo.ShotEx2:
                case ThemaInfo.MakeCoffee:
                    {
                        // The shot and coffee themes skip the lever check and need only milk
                        // steaming and cleaning; on completion the hint passes to the pitcher.
                        if (GameMgr.GetInstance().GetCheckState(PitcherState.Test_MilkSteaming | PitcherState.Test_LevelClean))
                        {
                            if (GameMgr.GetInstance().GetCheckState(PitcherState.CompleteSteaming) == false)
                            {
                                GameMgr.GetInstance().AddState(PitcherState.CompleteSteaming);
                                FinishEvent();
                                ShowSuccess();
                                nozzle.FinishEvent();
                                pitcher.OnHint();
                            }
                        }
                        else
                        {
                            HideEffect();
                        }
                    }

                    break;
            }
        }
    }
    /// <summary>
    /// Left empty, so DynamicEffect calls on the lever do nothing.
    /// </summary>
    public override void DynamicEffect()
    {
    }

    public bool GetCheckState(SteamLeverState flag)
    {
        return (leverState & flag) == flag;
    }

    public void RemoveState(SteamLeverState flag)
    {
        leverState &= ~flag;
    }

    public void AddState(SteamLeverState flag)
    {
        leverState |= flag;
    }

    public void FinishSteaming()
    {
        nozzle.FinishEvent();

    }

    /// <summary>
    /// Stays true once the lever has been grabbed outside Learning; nothing here resets it.
    /// </summary>
    public bool GetHeatedNozzle()
    {
        return bHeatedNozzle;
    }
}
