/*
 * Ice scoop for the Americano_Ice theme, built on the liquid-pour base class. FillIce loads every
 * ice piece at once and sets the GetIce flag. The base pouring loop then runs while LoopCondition
 * holds and removes one piece per DeductionCondition call. Each change of the flag re-runs
 * DynamicEffect, which reads the flag and the cup's FillIce_Cup state to move the hint between the
 * ice machine and the cup.
 */
using UnityEngine;

public class IceSpoon : ThrowObject_Liquid
{
    #region Inner_Component
    [SerializeField]
    private GameObject[]        objIces;            //
    #endregion

    private IceSpoon_Trigger trigger;
    protected override void DynamicInfo()
    {
        // Requires a child named CheckColl with an IceSpoon_Trigger; LoopCondition reads it on
        // every check.
        trigger = transform.Find("CheckColl").GetComponent<IceSpoon_Trigger>();
        SettingType(LiquidType.Espresso);
        InitLiquid();
    }

    public override void AttachEffect()
    {
        DynamicEffect();
    }

    /// <summary>
    /// A loaded spoon points to the cup. An empty spoon with an iced cup closes its own and the
    /// machine hints. An empty spoon with an unfilled cup points back to the ice machine.
    /// </summary>
    public override void DynamicEffect()
    {
        if (bActiveEvent)
        {
            HideEffect();

            ThemaMgr cTheam = GameMgr.GetInstance().nCurThema;

            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Americano_Ice) //아이스 아메리카노
            {
                if(GetCheckState(IceSpoonState.GetIce))
                {
                    cTheam.GetHintObject(AmericanoIce_Info.Cup_Ice).OnHint();
                    cTheam.GetHintObject(AmericanoIce_Info.IceMachine).FinishEvent();

                }
                else
                {
                    // The Cup_Ice hint object is cast directly, so it must be an IceCup.
                    IceCup cIceCup = (IceCup)cTheam.GetHintObject(AmericanoIce_Info.Cup_Ice);
                    
                    if(cIceCup.GetCheckState(IceCupState.FillIce_Cup))
                    {
                        FinishEvent();
                        cTheam.GetHintObject(AmericanoIce_Info.IceMachine).FinishEvent();
                    }
                    else
                    {
                        cTheam.GetHintObject(AmericanoIce_Info.Cup_Ice).FinishEvent();

                        cTheam.GetHintObject(AmericanoIce_Info.IceMachine).OnHint();
                    }
                }
            }
        }
    }

    public override void DetachEffect()
    {

        if (bActiveEvent)
        {
            ShowEffect();

            ThemaMgr cTheam = GameMgr.GetInstance().nCurThema;

            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Americano_Ice) //아이스 아메리카노
            {
                GameMgr.GetInstance().nCurThema.GetHintObject(AmericanoIce_Info.IceMachine).FinishEvent();
                GameMgr.GetInstance().nCurThema.GetHintObject(AmericanoIce_Info.Cup_Ice).FinishEvent();
                GameMgr.GetInstance().nCurThema.GetHintObject(AmericanoIce_Info.Fill_Ice_Cup).FinishEvent();
            }
        }
    }

    

    /// <summary>
    /// Guarded by the flag, so scooping again while loaded does nothing.
    /// </summary>
    public void FillIce()
    {
        if(!GetCheckState(IceSpoonState.GetIce))
        {
       
            AddState(IceSpoonState.GetIce);
            GameMgr.GetInstance().PlayOntShotSound(SoundEffect.Ice_Get);

            for (int i = 0; i < objIces.Length; i++)
            {
                objIces[i].SetActive(true);
            }

            DynamicEffect();
        }
    }

    #region Overwride_Function
    protected override float DynamicScale()
    {
        return Random.Range(0.9f, 1.0f);
    }
    /// <summary>
    /// True only when the spoon is tilted past its floor check, holds ice and is inside the
    /// CheckColl trigger.
    /// </summary>
    protected override bool LoopCondition()
    {
        return (isFloor) &&  (GetCheckState(IceSpoonState.GetIce)) && (trigger.GetInTrigger());
    }

    /// <summary>
    /// Hides the highest-index active piece per call; with three pieces, three calls empty the
    /// spoon. The flag is cleared once piece 0 is hidden.
    /// </summary>
    protected override void DeductionCondition()
    {
        for(int i = objIces.Length - 1; i >= 0; --i)
        {
            if(objIces[i].activeSelf)
            {
                objIces[i].SetActive(false);
                break;
            }
        }
        
        if(!objIces[0].activeSelf)
        {
            RemoveState(IceSpoonState.GetIce);
            DynamicEffect();
        }
    }


    #endregion



    #region 상태처리
    public bool GetCheckState(object flag)
    {
        IceSpoonState nFlag = (IceSpoonState)flag;
        return (iceSpoonState & nFlag) == nFlag;
    }

    // 스테이트 빼기
    public void RemoveState(object flag)
    {
        Debug.Log("RemoveIce");
        if (flag.GetType() == typeof(IceSpoonState))
        {
            iceSpoonState = ((iceSpoonState) & (~(IceSpoonState)flag));
        }
    }

    // 스테이트 더하기
    public void AddState(object flag)
    {
        Debug.Log("AddIce");
        if (flag.GetType() == typeof(IceSpoonState))
        {
            iceSpoonState = ((iceSpoonState) | ((IceSpoonState)flag));
        }
    }

    private
    bool    bIceEmpty               = true;
    public IceSpoonState iceSpoonState = IceSpoonState.Idle;
    #endregion
}
