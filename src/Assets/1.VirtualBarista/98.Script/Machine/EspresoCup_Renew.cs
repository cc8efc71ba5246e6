/*
 * Defines the base espresso cup, a grabbable cup whose level is the z scale of objCoffee and whose
 * progress is kept as EspressoState bit flags. FillCoffee sets the level from the machine's
 * normalised value and, at 1, marks GetCoffee and the portafilter. On the floor,
 * DeductionCondition drains one ml per call, while EmptyCoffee and SpillCoffee clear the level at
 * once. Grab and release route the current theme's hints by theme number and by whether the cup
 * holds coffee.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class EspresoCup_Renew : ThrowObject_Espreso
{
    /// <summary>
    /// Coffee mesh; its z scale is the level, from 0 (empty) to 1 (full).
    /// </summary>
    [SerializeField] protected GameObject objCoffee;
    [CEnumFlags]
    protected EspressoState espresoState = EspressoState.Idle;

    protected override void DynamicInfo()
    {
        base.DynamicInfo();

        // The espresso type is set after the base setup and before InitLiquid.
        SettingType(LiquidType.Espresso);
        InitLiquid();
    }

    public override void AttachEffect()
    {
        // Effects and hints change only while bActiveEvent is set.
        if (bActiveEvent)
        {
            HideEffect();

            DynamicEffect();
        }
    }

    public override void DynamicEffect()
    {
        ThemaMgr thema = GameMgr.GetInstance().nCurThema;

        if (bActiveEvent)
        {
            if (!GetClear())
            {
                HideEffect();

                // With coffee, theme 2 points to the hot cup, theme 3 to filling the iced cup, and
                // themes 6 and 7 to the hot-cup fill effect. Themes 4, 5 and others get no hint.
                if (GetCoffee())
                {
                    switch (GameMgr.GetInstance().nCurThemaNo)
                    {
                        case 2:
                            thema.Hide_ArrayHint3();

                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Cup_Hot).OnHint();
                            break;
                        case 3:
                            thema.Hide_ArrayHint3();

                            thema.GetHintObject(AmericanoIce_Info.Fill_Ice_Cup).OnHint();
                            break;
                        case 4:
                        case 5:
                            break;
                        case 6:
                        case 7:
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Cup_Hot_FillEffect).OnHint();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (GameMgr.GetInstance().nCurThemaNo)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 6:
                        case 7:
                            // Without coffee, themes 1, 2, 3, 6 and 7 take the cup out of its
                            // seat, swap the first array hint for the second, and finish the
                            // manual espresso hint if the machine is not ready.
                            thema.Hide_ArrayHint();

                            if (inMachine)
                            {
                                (thema as Espreso).SetMachine(pType, false);
                                machine.OutSeat(mType, pType);
                            }

                            thema.Show_ArrayHint2();

                            if(!machine.IsGetReadyInMachine(mType))
                            {
                                GameMgr.GetInstance().GetHintObject(ObjectInfo.ManualEspresso).FinishEvent();
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                Debug.Log("Here...?? : " + inMachine);
            }
        }
    }

    public override void DetachEffect()
    {
        // Any release clears isFloor, which stops the floor drain until isFloor is set again.
        if(isFloor)
        {
            isFloor = false;
        }

        if (bActiveEvent)
        {
            if (inMachine)
            {
                // A cup released inside a machine keeps its hints as they are.
                return;
            }

            ThemaMgr thema = GameMgr.GetInstance().nCurThema;

            // A cup with coffee finishes the hot-cup fill hint in themes 2, 6 and 7. An empty cup
            // shows its effect and, in themes 1 to 3, swaps back to the first array hint.
            if (GetCoffee())
            {
                switch (GameMgr.GetInstance().nCurThemaNo)
                {
                    case 2:
                    case 6:
                    case 7:
                        GameMgr.GetInstance().GetHintObject(ObjectInfo.Cup_Hot_FillEffect).FinishEvent();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                ShowEffect();

                switch (GameMgr.GetInstance().nCurThemaNo)
                {
                    case 1:
                    case 2:
                    case 3:
                        //20230707 - 가이드 퀴즈가 시작되면 Hide_ArrayHint2를 체크해줘서 바리스타가 다시 컵을 주어도 Array가 숨겨지지 않는 문제가 있다.
                        //			그래서 Hide_ArrayHint2를 체크해줘도 Show_ArrayHint2는 다시 체크 할 수 있도록 해준다.
                        thema.Hide_ArrayHint2();
                        thema.Show_ArrayHint();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    protected override void DynamicInMachine()
    {
        // Success shows only on the first entry into a machine while events are active, because
        // the InMachine flag stays set afterwards.
        if (!GetCheckState(EspressoState.InMachine))
        {
            if (bActiveEvent)
            {
                AddState(EspressoState.InMachine);
                ShowSuccess();
            }
        }
    }

    protected override bool LoopCondition()
    {
        Vector3 ret = objCoffee.transform.localScale;

        // Draining continues while the cup is on the floor with a level above zero.
        if (isFloor && ret.z > 0)
        {
            return true;
        }
        return false;
    }

    protected override void DeductionCondition()
    {
        Debug.Log("fCountCoffeeML : " + fCountCoffeeML);
        // Each call removes one ml and sets z to the remaining ml divided by MAX_COUNT_ML, so the
        // level falls linearly. At zero the cup is cleared as in EmptyCoffee.
        if (fCountCoffeeML > 0)
        {
            Vector3 ret = objCoffee.transform.localScale;

            float align = MAX_COUNT_ML;
            float totalMl = 1f;

            float value = --fCountCoffeeML;
            float ml = (totalMl * value) / align;

            ret.z = ml;

            if (ret.z <= 0f)
            {
                ret.z = 0;
                objCoffee.SetActive(false);
                SetCoffee(false);
                StopLiquidSound();
                isFloor = false;
                RemoveState(EspressoState.GetCoffee);
            }

            objCoffee.transform.localScale = ret;
        }
    }

    /// <summary>
    /// Clears the count, level, coffee flag, sound, floor state and GetCoffee in one call; the cup
    /// classes' FillEspreso_Parent sends this method name to a parent by SendMessage.
    /// </summary>
    public void EmptyCoffee()
    {
        fCountCoffeeML = 0;
        Vector3 ret = objCoffee.transform.localScale;
        ret.z = 0;

        objCoffee.SetActive(false);
        SetCoffee(false);
        objCoffee.transform.localScale = ret;

        StopLiquidSound();
        isFloor = false;
        RemoveState(EspressoState.GetCoffee);
    }


    public override void FillCoffee_GetML(float value, int ml)
    {
        // An ml of 25 to 30 adds 0.12 to value, so 0.9 becomes 1.02 and FillCoffee clamps the
        // level to full; ml is stored after the visual update.
        if (ml >= 25 && ml <= 30)
        {
            value += 0.12f;
        }

        FillCoffee(value);

        fCountCoffeeML = ml;
    }

    public override void FillCoffee(float value)
    {
        if (!objCoffee.activeSelf)
        {
            objCoffee.SetActive(true);
        }

        Vector3 ret = objCoffee.transform.localScale;

        // z follows value directly and is capped at 1; the GetCoffee check lets completion run
        // only once per fill.
        ret.z = value * 1f;

        if (ret.z >= 1f)
        {
            ret.z = 1f;
        }

        objCoffee.transform.localScale = ret;

        if (ret.z >= 1f)
        {
            if (!GetCoffee())
            {
                SetCoffee(true);
                ShowParticle();
                AddState(EspressoState.GetCoffee);
                machine.GetPorterFilter((MachineType)mType).AddState(PorterFilterState.FillEspreso);

                // Unlike the two subclasses, this refreshes the portafilter hint in every game
                // mode.
                GameMgr.GetInstance().GetHintObject(ObjectInfo.PorterFilter).DynamicEffect();
            }
            return;
        }
    }

    protected override bool DynamicCondition()
    {
        // True until SpillCoffee has set FillCofee.
        if (!GetCheckState(EspressoState.FillCofee))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Moves the coffee mesh to z = value. At zero or below it hides the coffee, resets its
    /// position and sets FillCofee, which makes DynamicCondition false from then on.
    /// </summary>
    public void SpillCoffee(float value)
    {
        Vector3 pos = new Vector3(0, 0, value);

        objCoffee.transform.localPosition = pos;

        if (value <= 0f)
        {
            SetCoffee(false);
            isFloor = false;
            objCoffee.SetActive(false);
            objCoffee.transform.localPosition = Vector3.zero;
            AddState(EspressoState.FillCofee);
        }
    }

    public void RestoreComponent()
    {
        // Clears only inMachine; the seat and the state flags are left unchanged.
        inMachine = false;
    }

    public bool GetCheckState(EspressoState flag)
    {
        return (espresoState & flag) == flag;
    }

    public void RemoveState(EspressoState flag)
    {
        espresoState &= ~flag;
    }

    public void AddState(EspressoState flag)
    {
        espresoState |= flag;
    }

    public override void TrayDelivery()
    {
        AddState(EspressoState.Delivery);
    }
}
