/*
 * Drives the steam wand. A grab toggles the shared Nozzle_Up pitcher flag and plays the matching
 * clip. SetSteam and Steaming switch the steam object, the sound and the boiling flags, depending
 * on whether the lever is on and the pitcher is seated. SuccessClean marks the wand clean. In the
 * Learning theme a grab only checks the current guide step.
 */
using UnityEngine;

public class SteamNozzle : ThrowObject_Animation
{
    [SerializeField]
    private Steam_Lever_Button lever;
    [SerializeField]
    private Pitcher pitcher;

    [SerializeField]
    private GameObject objSteam;
    private bool isSteam;
    public bool isBoil;

    public bool isClean;

    public bool bDown;

    public Material[] arrMat;

    [CEnumFlags]
    private SteamNozzleState nozzleState = SteamNozzleState.Idle;

    protected override void DynamicInfo()
    {
        base.DynamicInfo();

        // Requires a child named Base with a Renderer; its material is kept in baseMaterial, and
        // cleaning swaps in arrMat[0].
        baseRender = transform.Find("Base").GetComponent<Renderer>();
        baseMaterial = baseRender.material;
    }

    public override void ObjectOn()
    {
        if (bDown == false)
        {
            bDown = true;
        }
    }

    public override void ObjectOff()
    {
        if (bDown == true)
        {
            bDown = false;
        }
    }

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
        base.HideGuide();

        FinishEvent();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord(14);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.PressureGauge).OnHint();
    }

    public override void AttachEffect()
    {
        isAttach = false;

        // In Learning a grab only advances the guide when this is the expected step, and otherwise
        // counts as a failure; Nozzle_Up is left untouched.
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

        var GM = GameMgr.GetInstance();

        // The Nozzle_Up flag, not the clip, decides the direction. Lifting in an active event also
        // advances the pitcher hint; lowering always finishes the event and reverses that hint.
        if (GM.GetCheckState(PitcherState.Nozzle_Up) == false)
        {
            GM.AddState(PitcherState.Nozzle_Up);
            ani.clip = ani.GetClip("nozzle_on");
            ani.Play();

            if (bActiveEvent)
            {
                HideEffect();
                GM.GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();
            }
        }
        else
        {
            GM.RemoveState(PitcherState.Nozzle_Up);
            ani.clip = ani.GetClip("nozzle_off");
            ani.Play();
            FinishEvent();
            GM.GetHintObject(ObjectInfo.SteamPitcher).DeDynamicEffect();
        }
    }

    public void SuccessClean()
    {
        // Steaming shows the success marker, and the shot and coffee themes show only a particle.
        // Any other theme gets no feedback but is still marked clean.
        ThemaInfo nThemaInfo = (ThemaInfo)GameMgr.GetInstance().nCurThemaNo;

        switch (nThemaInfo)
        {
            case ThemaInfo.Steaming:
                ShowSuccess();
                break;
            case ThemaInfo.ShotEx1:
            case ThemaInfo.ShotEx2:
            case ThemaInfo.MakeCoffee:
                ShowParticle();
                break;
        }

        baseRender.material = arrMat[0];
        isClean = true;

        // In Silsip mode, cleaning also sets the Test_LevelClean pitcher flag, which the lever
        // checks before it completes steaming.
        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
        {
            AddState(SteamNozzleState.NozzleClean);
            GameMgr.GetInstance().AddState(PitcherState.Test_LevelClean);
            GameMgr.GetInstance().GetHintObject(ObjectInfo.Pitcher_Trigger_Effect).FinishEvent();
            GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).DynamicEffect();
        }
    }

    public void SetSteam(bool state)
    {
        GameMgr GM = GameMgr.GetInstance();

        // There are three cases. With the pitcher seated and the lever on, StartSteaming is called
        // whatever state is, and objSteam is hidden. With the pitcher seated and the lever off,
        // StopSteaming is called. With no pitcher, objSteam is shown or hidden along with the
        // steam sound. In the last two cases isBoil can only drop to false, never rise.
        if(GM.GetCheckState(PitcherState.Pitcher_in_Nozzle))
        {
            if(GM.GetCheckState(PitcherState.Lever_On))
            {
                GameMgr.GetInstance().StartSteaming(pitcher, lever);
                objSteam.SetActive(false);
                isSteam = state;
                isBoil = state;
            }
            else
            {
                GameMgr.GetInstance().StopSteaming(objSteam);
                objSteam.SetActive(false);
                isSteam = state;

                if(isBoil == true)
                {
                    isBoil = state;
                }
            }
        }
        else
        {
            if(state)
            {
                GameMgr.GetInstance().RepeatEffectOn3(SoundEffect.Steaming);
            }
            else
            {
                GameMgr.GetInstance().StopSteaming(objSteam);
            }

            objSteam.SetActive(state);
            isSteam = state;

            if(isBoil == true)
            {
                isBoil = state;
            }
        }
    }

    public void Steaming(bool state)
    {
        GameMgr GM = GameMgr.GetInstance();

        // Trace with the lever on and the pitcher seated: Steaming(true) while isSteam is true
        // calls SetSteam(false), which starts steaming and clears both flags, then isBoil is set
        // true again. That leaves isSteam false and isBoil true. With the lever on but no pitcher,
        // steam is turned on; with the lever off, nothing changes.
        if(GM.GetCheckState(PitcherState.Lever_On) && GM.GetCheckState(PitcherState.Pitcher_in_Nozzle))
        {
            if(state)
            {
                if(isSteam == true)
                {
                    SetSteam(false);
                    isBoil = true;
                }
            }
            else
            {
                isBoil = false;
            }
        }
        else if(GM.GetCheckState(PitcherState.Lever_On) && !GM.GetCheckState(PitcherState.Pitcher_in_Nozzle))
        {
            SetSteam(true);
        }
    }

    public bool GetCheckState(SteamNozzleState flag)
    {
        // Returns true only when every bit of flag is set, so a combined mask needs all of its
        // states.
        return (nozzleState & flag) == flag;
    }

    public void RemoveState(SteamNozzleState flag)
    {
        nozzleState &= ~flag;
    }

    public void AddState(SteamNozzleState flag)
    {
        nozzleState |= flag;
    }
}
