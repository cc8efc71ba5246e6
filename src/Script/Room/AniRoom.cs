/*
 * Exposes public hooks that forward sound, effect and state calls to GameMgr. It also toggles the
 * steam lever and nozzle and fills both cups. FillEspreso starts a timer that Update advances
 * every frame, feeding UtilProgress a fraction of 3.5 seconds. Once just over 3.5 seconds have
 * passed, Update resets the timer and the display.
 */
using UnityEngine;

public class AniRoom : MonoBehaviour
{
    [SerializeField] Animator anim;

    [SerializeField] SteamNozzle nozzle;

    [SerializeField] Steam_Lever_Button lever;

    [SerializeField] EspresoCup_Renew[] cup;

    public bool isFillCup;
    float fCurTimer;
    const float MAX_COMPLETE_TIMER = 3.5f;
    const float MAX_TIMER = 7f;
    UtilProgress utilProgress;

    public void SetAnim(int themano)
    {
        if (!gameObject.activeSelf)
        {
            // Activates the object first, so the Animator is running when the theme parameter is
            // set.
            gameObject.SetActive(true);
        }

        anim.SetInteger("ThemaNo", themano);
    }

    public void PlaySound(int index)
    {
        GameMgr.GetInstance().PlaySound_Server(index);
    }

    public void PlayEffect(int index)
    {
        GameMgr.GetInstance().PlayEffect(index);
    }

    /// <summary>
    /// Only Water and EspressoMachine are handled. Water uses RepeatEffectOn and EspressoMachine
    /// uses RepeatEffectOn3, and any other index does nothing.
    /// </summary>
    public void PlayRepeatEffect(int index)
    {
        switch (index)
        {
            case (int)SoundEffect.Water:
                GameMgr.GetInstance().RepeatEffectOn((SoundEffect)index);
                break;
            case (int)SoundEffect.EspresoMachine:
                GameMgr.GetInstance().RepeatEffectOn3((SoundEffect)index);
                break;
        }
    }

    public void StopRepeatEffect(int index)
    {
        switch (index)
        {
            case (int)SoundEffect.Water:
                GameMgr.GetInstance().RepeatEffectOff();
                break;
            case (int)SoundEffect.EspresoMachine:
                GameMgr.GetInstance().RepeatEffectOff3();
                break;
        }
    }

    /// <summary>
    /// Stops both repeat channels that PlayRepeatEffect can start, whatever is currently playing.
    /// </summary>
    public void AllStopRepeatEffect()
    {
        GameMgr.GetInstance().RepeatEffectOff();
        GameMgr.GetInstance().RepeatEffectOff3();
    }

    /// <summary>
    /// Flips the lever flag, mirrors it into the Lever_On state, and turns nozzle steam on or off
    /// to match.
    /// </summary>
    public void Switch()
    {
        lever.isSwitch = !lever.isSwitch;
        if (lever.isSwitch)
        {
            GameMgr.GetInstance().AddState(PitcherState.Lever_On);
        }
        else
        {
            GameMgr.GetInstance().RemoveState(PitcherState.Lever_On);
        }
        
        if (lever.isSwitch)
        {
            nozzle.SetSteam(true);
        }
        else
        {
            nozzle.SetSteam(false);
        }
    }

    
    public void Nozzle()
    {
        // Setting bDown to true adds Nozzle_Up, and clearing it removes that state.
        nozzle.bDown = !nozzle.bDown;
        if (nozzle.bDown)
        {
            GameMgr.GetInstance().AddState(PitcherState.Nozzle_Up);
        }
        else
        {
            GameMgr.GetInstance().RemoveState(PitcherState.Nozzle_Up);
        }
    }

    /// <summary>
    /// Expects cup to hold at least two entries.
    /// </summary>
    public void GetCoffee()
    {
        cup[0].SetCoffee(true);
        cup[1].SetCoffee(true);
    }

    /// <summary>
    /// Calls made while a fill is running do not restart the timer.
    /// </summary>
    public void FillEspreso()
    {
        if(!isFillCup)
        isFillCup = true;
    }

    void Start()
    {
        // Update needs a UtilProgress on the same object, because this is the only place it is
        // looked up.
        utilProgress = GetComponent<UtilProgress>();
    }

    void Update()
    {
        if (isFillCup)
        {
            if (fCurTimer < MAX_TIMER)
            {
                fCurTimer += Time.deltaTime;
                // Counts tenths of a second, so 1.23 s gives 12.
                int curTimer = Mathf.FloorToInt(fCurTimer * 10f);
                float fValue = 0;
                // Progress is fCurTimer/3.5, so 1.75 s gives 0.5. Just before 3.6 s the value
                // reaches about 1.03, after which the fill ends and the display resets.
                if (fCurTimer < (MAX_COMPLETE_TIMER + 0.1f))
                {
                    fValue = fCurTimer / MAX_COMPLETE_TIMER;

                    utilProgress.SetData(fValue, curTimer);
                }
                else
                {
                    isFillCup = false;
                    fCurTimer = 0f;
                    utilProgress.InitData();
                }

                fValue = fCurTimer / MAX_TIMER;
            }
        }
    }

    public void ShowReplay()
    {
        GameMgr.GetInstance().ShowReplay();
    }

    public void NextFreeStudy()
    {
        Debug.Log("NextFreeStudy Call");
        GameMgr.GetInstance().NextFreeStudy();
    }

    /// <summary>
    /// Removes the Animator, so later SetAnim calls have no Animator to drive.
    /// </summary>
    public void StopAnimation()
    {
        anim.enabled = false;
        Destroy(anim);
    }
}
