/*
 * Simulates an iced Americano cup in VR through a bitmask of IceCupState flags. Calls from the
 * scene fill ice, water and espresso, and each call moves the liquid mesh scale and colours a
 * small step. The flags decide when each stage is done. The theme-hint methods (DynamicEffect and
 * DeDynamicEffect) read the same flags to pick which step of the Americano_Ice theme to highlight
 * next. Finishing water and espresso either shows a particle in Game mode or, in Silsip mode, ends
 * the theme hints and calls GameMgr.Result. FillWater runs repeatedly from a coroutine while
 * isFillCup is set, and FillEspreso is driven once per call by the caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceCup : ThrowObject_Renew
{
    #region Inner_Component
    [SerializeField]
    private WaterHandle_Renew   handle;             //

    [SerializeField]
    private GameObject[]        objIces;            //
    [SerializeField]
    private GameObject          objIce;             //
    [SerializeField]
    private GameObject          objLiquid;          //
    [SerializeField]
    private Renderer            renderWater;        //
    [SerializeField]
    private Renderer            renderEspreso;      //

    private bool    isFillCup;                      //
    #endregion
    /// <summary>
    /// Target tint for the espresso renderer; FillEspreso lerps toward it only while the current
    /// alpha is below 1.
    /// </summary>
    private Color   colorEspreso = new Color32(178, 178, 178, 168);
    /// <summary>
    /// Target tint for the water renderer as espresso is mixed in, approached 10% per FillEspreso
    /// call.
    /// </summary>
    private Color   colorWaterEspreso = new Color32(36, 21, 13, 226);

    /// <summary>
    /// Local ice position the ice object slides toward once the liquid passes half height.
    /// </summary>
    private Vector3     vecFillIcePos = (Vector3.forward * 0.02f);

    private const
    int MAX_FILL_COUNT = 100;

    protected
    float   MAX_COUNT_ML = 50.0f;
    protected
    float   fCountCoffeeML = 0.0f;

    /// <summary>
    /// Liquid scale steps chosen from the current z scale; every entry has z 1, so FillWater and
    /// FillEspreso override z where the target must stop lower.
    /// </summary>
    private Vector3[]    vecScaleData = new Vector3[] {
                                                        new Vector3(0.75f, 0.75f, 1)    ,   //1
                                                        new Vector3(0.8f, 0.8f, 1)      ,   //2
                                                        new Vector3(0.85f, 0.85f, 1)    ,   //3
                                                        new Vector3(0.9f, 0.9f, 1)      ,   //4
                                                        new Vector3(0.95f, 0.95f, 1)    ,   //5
    };


    [CEnumFlagsAttribute]
    public IceCupState icecupState = IceCupState.Idle;
    #region 집은 상태에
    /// <summary>
    /// The do-while runs FillWater at least once, then every 0.05 s until isFillCup is cleared by
    /// FillState(false) or OutMachine; each FillState(true) call starts a separate coroutine.
    /// </summary>
    private IEnumerator FillWater_Coroutine()
    {
        do
        {
            FillWater();
            yield return new WaitForSeconds(0.05f);
        } while (isFillCup);
    }

  

    public override void OnHint()
    {
        base.OnHint();

        if (isAttach)
        {
            DynamicEffect();
        }
    }

    public override void AttachEffect()
    {
        AddState(IceCupState.Pick_Cup);
        DynamicEffect();
    }

    /// <summary>
    /// Picks the next hint from the flags: a cup neither held nor in the machine only shows its own
    /// effect. A cup that is both iced and in the machine points to the Fill_Ice_Cup hint or hint
    /// array 3, depending on the theme's espresso check. An iced cup outside the machine points to
    /// the dispenser, and an empty held cup points to Fill_Ice_Cup.
    /// </summary>
    public override void DynamicEffect()
    {
        if (bActiveEvent)
        {
            HideEffect();
            ThemaMgr cTheam = GameMgr.GetInstance().nCurThema;

            if ( !GetCheckState(IceCupState.Pick_Cup) && !GetCheckState(IceCupState.InMachine))
            {
                ShowEffect();
                return;
            }
      
            // GetCheckState with two OR-ed flags is true only when both are set.
            if (GetCheckState(IceCupState.FillIce_Cup | IceCupState.InMachine))
            {
                if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Americano_Ice) //아이스 아메리카노
                {
                    // The cast to Americano_Ice is only reached after the theme number check
                    // above.
                    if(((Americano_Ice)cTheam).CheckAttachEspreso())
                    {
                        cTheam.GetHintObject(AmericanoIce_Info.Fill_Ice_Cup).OnHint();
                    }
                    else
                    {
                        cTheam.Show_ArrayHint3();
                    }
                    return;
                }
            }
            else if (GetCheckState(IceCupState.FillIce_Cup))
            {
                if (GetCheckState(IceCupState.InMachine))
                {
                    Debug.Log("핸들을 향해");
                    cTheam.GetHintObject(AmericanoIce_Info.DispenserIce).OnHint();
                }
                else
                {
                    Debug.Log("Call 머신을 향해");
                    cTheam.GetHintObject(AmericanoIce_Info.DispenserIceTrg).OnHint();
                }
            }
            else
            {
                Debug.Log("여기 오는거니");
                cTheam.GetHintObject(AmericanoIce_Info.Fill_Ice_Cup).OnHint();
            }
         
        }
    }

    public override void DetachEffect()
    {
        RemoveState(IceCupState.Pick_Cup);
  
        if (bActiveEvent)
        {
            Debug.Log("여기 호출되니");
            DeDynamicEffect();
        }
    }

    /// <summary>
    /// Undoes the hints after release or removal from the machine. An iced cup re-shows its effect
    /// and closes the dispenser and fill hints; otherwise only the Fill_Ice_Cup hint and this
    /// object's event are finished. DynamicEffect then recomputes the current hint from the
    /// remaining flags.
    /// </summary>
    public override void DeDynamicEffect()
    {
        if (bActiveEvent)
        {
            ThemaMgr cTheam = GameMgr.GetInstance().nCurThema;

            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Americano_Ice)
            {
                if(GetCheckState(IceCupState.FillIce_Cup))
                { 
                    ShowEffect();
                    cTheam.GetHintObject(AmericanoIce_Info.DispenserIceTrg).FinishEvent();
                    cTheam.GetHintObject(AmericanoIce_Info.DispenserIce).FinishEvent();
                    cTheam.GetHintObject(AmericanoIce_Info.Fill_Ice_Cup).FinishEvent();
                    cTheam.Hide_ArrayHint3();
                }
                else
                {
                    cTheam.GetHintObject(AmericanoIce_Info.Fill_Ice_Cup).FinishEvent();

                    FinishEvent();
                }

            }
            DynamicEffect();
        }
    }

    /// <summary>
    /// Passing false does not stop the coroutine immediately; it ends after its current wait when
    /// the loop condition is checked.
    /// </summary>
    public void FillState(bool state)
    {
        isFillCup = state;
        if (isFillCup)
        {
            StartCoroutine(FillWater_Coroutine());
        }
    }
    #endregion
    #region 집지 않은 상태
    /// <summary>
    /// The guard makes repeated trigger calls a no-op. The flag is added before DynamicEffect so
    /// the in-machine hint is chosen. Grabbing is disabled while the cup is released and snapped to
    /// pos, then re-enabled.
    /// </summary>
    public void InMachine(Transform pos)
    {
        if (!GetCheckState(IceCupState.InMachine))
        {
            AddState(IceCupState.InMachine);
            grabbable.enabled = false;
            DetachObject();
            if (bActiveEvent)
            {
                ShowParticle();
                DynamicEffect();
            }
            gameObject.transform.position = pos.position;
            gameObject.transform.rotation = pos.rotation;
            grabbable.enabled = true;
        }
    }

    public void OutMachine()
    {
        if (GetCheckState(IceCupState.InMachine))
        {
            RemoveState(IceCupState.InMachine);
            // Clearing isFillCup stops any running FillWater_Coroutine at its next loop check.
            if (isFillCup)
            {
                isFillCup = false;
            }

            if (bActiveEvent)
            {
                DeDynamicEffect();
            }
        }
    }

    /// <summary>
    /// Each call moves the liquid scale about 0.01 units toward a target. The step is 0.01 divided
    /// by the distance, used as the Lerp factor, which Vector3.Lerp clamps to 1 near the end. For
    /// example, from (0.75, 0.75, 0.3) with espresso the target is (0.8, 0.8, 1), the distance is
    /// about 0.70 and the factor is about 0.014.
    /// </summary>
    public void FillWater()
    {
        if (GetCheckState(IceCupState.FillWater))
        {
            return;
        }

        if (!renderWater.gameObject.activeSelf)
        {
            renderWater.gameObject.SetActive(true);
        }
      
        Vector3 nCurWaterScale    = objLiquid .transform.localScale;
        Vector3 nCurIcePos = objIce.transform.localPosition;
        Vector3 nFillScale        = Vector3.one;


        if (nCurWaterScale.z >= 0.95F)
        {
            nFillScale = vecScaleData[4];
        }
        else if (nCurWaterScale.z >= 0.55F)
        {
            nFillScale = vecScaleData[3];
        }
        else if (nCurWaterScale.z >= 0.4F)
        {
            nFillScale = vecScaleData[2];
        }
        else if (nCurWaterScale.z >= 0.25F)
        {
            nFillScale = vecScaleData[1];
        }     
        else
        {
            nFillScale = vecScaleData[0];
        }

        // Without espresso, water stops at z 0.9 so the later espresso stage can raise it to 1.
        if (!GetCheckState(IceCupState.FillEspreso))
        {
            nFillScale.z = 0.9f;
        }

        float distance = Vector3.Distance(nCurWaterScale, nFillScale);
        float speed = 0.01F / distance;

        //얼음
        if(nCurWaterScale.z >= 0.5f)
        {
            float distance2 = Vector3.Distance(nCurIcePos, vecFillIcePos);
            float speed2 = 0.0004f / distance2;

            nCurIcePos = objIce.transform.localPosition = Vector3.Lerp(nCurIcePos, vecFillIcePos, speed2);

            if (nCurIcePos.z >= 0.019f)
            {
                objIce.transform.localPosition = vecFillIcePos;
            }
        }

        nCurWaterScale = objLiquid.transform.localScale = Vector3.Lerp(nCurWaterScale, nFillScale, speed);

        // Because the final Lerp factor clamps to 1, z lands exactly on the target of 1 (with
        // espresso) or 0.9 (without), which is what these checks rely on. The FillWater flag then
        // blocks any further calls.
        if (nCurWaterScale.z >= 1.0f && GetCheckState(IceCupState.FillEspreso))
        {
            AddState(IceCupState.FillWater);
     
            // In Game mode only the particle is shown and the theme hints are left untouched.
            if(VRConfig.gamemode == (int)Game_Mode.Game)
            {
                nOrderNum = 2;
                ShowParticle();
                return;
            }
            else if (VRConfig.gamemode == (int)Game_Mode.Silsip)
            {
                ShowSuccess();
            }

            ThemaMgr cTheam = GameMgr.GetInstance().nCurThema;
  
            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Americano_Ice)
            {
                cTheam.GetHintObject(AmericanoIce_Info.DispenserIceTrg).FinishEvent();
                FinishEvent();

                // The theme result is reached here only if ice is already in; otherwise the
                // dispenser hint is shown next.
                if (!GetCheckState(IceCupState.FillIce_Cup))
                {   
                    cTheam.GetHintObject(AmericanoIce_Info.DispenserIce).OnHint();
                }
                else
                {
                    GameMgr.GetInstance().Result();
                }
            }
        }
        else if (nCurWaterScale.z >= 0.9f && !GetCheckState(IceCupState.FillEspreso))
        {
            AddState(IceCupState.FillWater);
            ShowSuccess();
            ThemaMgr cTheam = GameMgr.GetInstance().nCurThema;
            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Americano_Ice)
            {
                cTheam.GetHintObject(AmericanoIce_Info.DispenserIceTrg).FinishEvent();
                FinishEvent();

                cTheam.GetHintObject(AmericanoIce_Info.DispenserIce).OnHint();
            }
        }
    }

    /// <summary>
    /// EmptyCoffee is sent on every call once the espresso flag is set, including calls where
    /// FillEspreso returned early; DontRequireReceiver avoids an error when the parent has no such
    /// method.
    /// </summary>
    public void FillEspreso_Parent(GameObject parent)
    {
        FillEspreso();
        if(GetCheckState(IceCupState.FillEspreso))
        {
            parent.SendMessage("EmptyCoffee", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Each call adds one unit to fCountCoffeeML. Without water, z is count/25*0.2, capped at 0.2.
    /// With water, z is max(current z, count/25), capped at 1.
    /// </summary>
    public void FillEspreso()
    {
        // Caps the counter: after 51 counted calls, further calls do nothing.
        if (fCountCoffeeML  > 50.0f)
        {
            return;
        }

        if (GetCheckState(IceCupState.FillEspreso))
        {
            return;
        }
  
        Color colorWater = renderWater.material.GetColor("_BaseColor");
        float fSpeed = 0.1f;

        renderWater.material.SetColor("_BaseColor", Color.Lerp(colorWater, colorWaterEspreso, fSpeed));

        Color colorEspreso = renderEspreso.material.GetColor("_BaseColor");
        if (colorEspreso.a < 1.0f)
        {
            float fSpeed2 = 0.1f;
            renderEspreso.material.SetColor("_BaseColor", Color.Lerp(colorEspreso, this.colorEspreso, fSpeed2));
        }

        //에스프레소 스케일
        Vector3 scaleTo = Vector3.one;
        Vector3 scaleCur = objLiquid.transform.localScale;

        if (scaleCur.z >= 0.95F)
            scaleTo = vecScaleData[4];
        else if (scaleCur.z >= 0.55F)
            scaleTo = vecScaleData[3];
        else 
            scaleTo = vecScaleData[0];
        
        if(!GetCheckState(IceCupState.FillWater))
        {
            fCountCoffeeML++;
          
            scaleCur.z = (fCountCoffeeML / 25.0f) * 0.2F;

            // Espresso poured first: the 13th call gives 13/25*0.2 = 0.104, which passes the 0.1
            // check below and sets the espresso flag.
            if (scaleCur.z >= 0.2f)
            {
                scaleCur.z = 0.2f;
            }

            // Matching target z to current z means the Lerp below only moves x and y toward the
            // chosen step.
            scaleTo.z = scaleCur.z;
        }
        else
        {
            fCountCoffeeML++;

            // Water poured first sits at 0.9, so z does not rise until count 23 (0.92) and reaches
            // 1 at count 25, finishing the drink.
            scaleCur.z = Mathf.Max(scaleCur.z, fCountCoffeeML / 25.0f);

            if (scaleCur.z >= 1.0f)
            {
                scaleCur.z = 1.0f;
            }

            scaleTo.z = scaleCur.z;
        }

        if (!renderWater.gameObject.activeSelf)
        {
            renderWater.gameObject.SetActive(true);
        }

        float distance = Vector3.Distance(scaleCur, scaleTo);
        float speed = 0.01F / distance;

        scaleCur = objLiquid.transform.localScale = Vector3.Lerp(scaleCur, scaleTo, speed);

        // Completion with water already present: the liquid snaps to the step and the flag is set.
        // Game mode shows a particle; otherwise every remaining theme hint is closed and the
        // result is requested.
        if (scaleCur.z >= 1.0f)
        {
            objLiquid.transform.localScale = scaleTo;

            AddState(IceCupState.FillEspreso);

            if (VRConfig.gamemode == (int)Game_Mode.Game)
            {
                nOrderNum = 2;
                ShowParticle();
                return;
            }
            else if (VRConfig.gamemode == (int)Game_Mode.Silsip)
            {
                ShowSuccess();
            }

            FinishEvent();

            ThemaMgr cTheam = GameMgr.GetInstance().nCurThema;
            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Americano_Ice)
            {

                cTheam.Finish_ArrayHint();
                cTheam.GetHintObject(AmericanoIce_Info.DispenserIceTrg).FinishEvent();
                cTheam.GetHintObject(AmericanoIce_Info.DispenserIce).FinishEvent();
                cTheam.GetHintObject(AmericanoIce_Info.Fill_Ice_Cup).FinishEvent();
  
                GameMgr.GetInstance().Result();
                return;
            }
        }
        else if(!GetWater() && scaleCur.z >= 0.1f)
        {
            objLiquid.transform.localScale = scaleTo;

            AddState(IceCupState.FillEspreso);
        }
    }

    /// <summary>
    /// All ice pieces are activated in one call, so the cup counts as iced after the first scoop.
    /// The sound plays on every call made before that flag is set.
    /// </summary>
    public void FillIce()
    {
        if (GetCheckState(IceCupState.FillIce_Cup))
        {
            return;
        }

        GameMgr.GetInstance().PlayOntShotSound(SoundEffect.Ice_Drop);

        for (int i = 0; i < objIces.Length; i++)
        {
            if (!objIces[i].activeSelf)
            {
                objIces[i].SetActive(true);
            }
        }

        if (objIces[objIces.Length - 1].activeSelf)
        {
            AddState(IceCupState.FillIce_Cup);
        
            ThemaMgr cTheam = GameMgr.GetInstance().nCurThema;
            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Americano_Ice)
            {
                OnHint();
                cTheam.GetHintObject(AmericanoIce_Info.IceSpoon).FinishEvent();
                cTheam.GetHintObject(AmericanoIce_Info.Fill_Ice_Cup).FinishEvent();
            }
        }
    }

    public bool GetWater()
    {
        return GetCheckState(IceCupState.FillWater);
    }

    public bool GetCoffee()
    {
        return GetCheckState(IceCupState.FillEspreso);
    }
    #endregion

    #region 상태처리
    // 스테이트가 존재하는가 확인
    public bool GetCheckState(object flag)
    {
        IceCupState nFlag = (IceCupState)flag;
        return (icecupState & nFlag) == nFlag;
    }

    // 스테이트 빼기
    public void RemoveState(object flag)
    {
        if (flag.GetType() == typeof(IceCupState))
        {
            icecupState = ((icecupState) & (~(IceCupState)flag));
        }
    }

    // 스테이트 더하기
    public void AddState(object flag)
    {
        if (flag.GetType() == typeof(IceCupState))
        {
            icecupState = ((icecupState) | ((IceCupState)flag));
        }
    }

    /// <summary>
    /// Silsip mode returns the cup to its start through the base class; Game mode destroys it
    /// instead.
    /// </summary>
    public override void Reposit()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Silsip)
        {
            base.Reposit();
        }
        else if (VRConfig.gamemode == (int)Game_Mode.Game)
        {
            Destroy(this.gameObject);
        }
    }
    #endregion

}
