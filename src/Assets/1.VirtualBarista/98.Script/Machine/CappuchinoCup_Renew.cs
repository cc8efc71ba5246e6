/*
 * Defines a cappuccino cup that keeps its progress as bit flags in cappuState and fills in three
 * stages: espresso, milk, then cinnamon. FillEspreso and FillCoffee raise the liquid level and set
 * GetCoffee. FillMilk lifts the level and whitens the espresso material, then grows the foam to
 * set GetMilk. FillDredge grows the cinnamon layer to set GetCinamon and ends the order. Grabbing
 * and releasing toggle PickCup and route the Cappuccino theme's hints from these flags, and the
 * left and right cups are told apart by whether the object name contains "Left".
 */
using UnityEngine;
using UnityEngine.Events;

using static Cappuchino;

public class CappuchinoCup_Renew : ThrowObject_Espreso {

    /// <summary>
    /// Milk foam mesh; its local scale grows toward one in FillMilk, and reaching exactly one marks
    /// the milk stage done.
    /// </summary>
    [SerializeField] GameObject objMilk;
    /// <summary>
    /// Cinnamon layer mesh, grown in FillDredge until its x scale reaches 0.99.
    /// </summary>
    [SerializeField] GameObject objCinamon;

    /// <summary>
    /// Found by path in DynamicInfo; its local z position is the liquid level and its scale widens
    /// as espresso fills.
    /// </summary>
    GameObject objLiquid_Drink;
    GameObject objCoffee;

    /// <summary>
    /// Progress flags; the private field is changed only through AddState and RemoveState and read
    /// through GetCheckState.
    /// </summary>
    [CEnumFlags]
    Cappuchino_State cappuState = Cappuchino_State.Idle;

    /// <summary>
    /// Number of steps over which FillEspreso spreads the width growth.
    /// </summary>
    int MAX_FILL_COUNT = 100;

    /// <summary>
    /// Espresso renderer whose _Color blends toward white as milk is poured.
    /// </summary>
    [SerializeField]
    Renderer renderEspreso;
    /// <summary>
    /// Set once the espresso level reaches its 0.02 cap, so the completion actions run only once.
    /// </summary>
    public bool isFillCoffee = false;

    protected override void DynamicInfo()
    {
        base.DynamicInfo();
        
        // Both children are looked up by fixed path; if either is absent, calling .gameObject on
        // the null result throws.
        objLiquid_Drink = transform.Find("body/Liquid_Coffee").gameObject;
        objCoffee = objLiquid_Drink.transform.Find("coffee").gameObject;
        
        // Overrides the renderer that base.DynamicInfo may have set with the body renderer;
        // reading .material gives this object its own material instance.
        baseRender = transform.Find("body").GetComponent<Renderer>();
        baseMaterial = baseRender.material;
    }

    public override void OnHint()
    {
        base.OnHint();

        // Hints are re-evaluated only while the cup is held.
        if (isAttach)
        {
            DynamicEffect();
        }
    }

    public override void AttachEffect()
    {
        // PickCup is set before DynamicEffect so that, after milk, the held-cup branch points to
        // the cinnamon shaker.
        AddState(Cappuchino_State.PickCup);

        DynamicEffect();
    }

    public override void DynamicEffect()
    {
        ThemaMgr thema = GameMgr.GetInstance().nCurThema;

        if (bActiveEvent)
        {
            if (!GetClear())
            {
                HideEffect();

                // With coffee but no milk, this side's fill hint is shown. After milk, a held cup
                // points to the shaker and a cup that is set down shows its effect. Without
                // coffee, the cup leaves its machine seat, the first array hint gives way to the
                // second, and the manual espresso hint finishes if the machine is not ready.
                if (GetCoffee())
                {
                    if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Cappuccino)
                    {
                        if (!GetCheckState(Cappuchino_State.GetMilk))
                        {
                            if (name.Contains("Left"))
                            {
                                thema.GetHintObject(Cappuchino_Info.Fill_CappuLeft).OnHint();
                            }
                            else
                            {
                                thema.GetHintObject(Cappuchino_Info.Fill_CappuRight).OnHint();
                            }
                        }
                        else
                        {
                            if (GetCheckState(Cappuchino_State.PickCup))
                            {
                                GameMgr.GetInstance().GetHintObject(ObjectInfo.Cinnamon_Shaker).OnHint();
                            }
                            else
                            {
                                ShowEffect();
                            }
                        }
                    }
                }
                else
                {
                    if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Cappuccino)
                    {
                        thema.Hide_ArrayHint();
                        if (inMachine)
                        {
                            (thema as Cappuchino).SetMachine(pType, false);
                            machine.OutSeat(mType, pType);
                        }
                        thema.Show_ArrayHint2();

                        if (!machine.IsGetReadyInMachine(mType))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.ManualEspresso).FinishEvent();
                        }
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
        // PickCup is cleared first, even when events are inactive or the cup is still in a
        // machine.
        RemoveState(Cappuchino_State.PickCup);

        if (bActiveEvent)
        {
            if (inMachine)
            {
                // A cup released inside a machine leaves the effect and hints untouched.
                return;
            }

            ShowEffect();
            ThemaMgr thema = GameMgr.GetInstance().nCurThema;

            if (GetCoffee())
            {
                if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Cappuccino)
                {
                    // With coffee but no milk, this side's fill hint finishes and the steam
                    // pitcher hint starts; once milk is in, the cinnamon shaker hint finishes
                    // instead.
                    if (!GetCheckState(Cappuchino_State.GetMilk))
                    {
                        if (name.Contains("Left"))
                        {
                            thema.GetHintObject(Cappuchino_Info.Fill_CappuLeft).FinishEvent();
                        }
                        else
                        {
                            thema.GetHintObject(Cappuchino_Info.Fill_CappuRight).FinishEvent();
                        }
                        thema.GetHintObject(Cappuchino_Info.SteamPitcher).OnHint();
                    }
                    else
                    {
                        thema.GetHintObject(Cappuchino_Info.Cinnamon_Shaker).FinishEvent();
                    }
                }
            }
            else
            {
                if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Cappuccino)
                {
                    // With no coffee yet, the display swaps back from the second array hint to the
                    // first.
                    thema.Hide_ArrayHint2();
                    thema.Show_ArrayHint();
                }
            }
        }
    }

    public void FillEspreso_Parent(GameObject parent)
    {
        FillEspreso();

        if (GetCheckState(Cappuchino_State.GetCoffee))
        {
            // SendMessage with DontRequireReceiver tells the parent to empty its coffee once this
            // cup holds GetCoffee, and does nothing if no receiver exists.
            parent.SendMessage("EmptyCoffee", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void FillEspreso()
    {
        // Step-by-step fill, one count per call; it stops past 50 counts or once GetCoffee is set.
        if (fCountCoffeeML > 50f)
        {
            return;
        }

        if (GetCheckState(Cappuchino_State.GetCoffee)) return;

        Vector3 posEspreso = objLiquid_Drink.transform.localPosition;

        if (!objCoffee.activeSelf)
        {
            objCoffee.SetActive(true);
        }

        Vector3 scaleCoffee = objLiquid_Drink.transform.localScale;
        Vector3 retCoffee = new Vector3(1.2f, 1.2f, 1);

        float dist = Vector3.Distance(scaleCoffee, retCoffee);
        // The lerp factor is 0.01 divided by the remaining distance, so each call moves the width
        // 0.01 units toward 1.2,1.2,1. When at most 0.01 remains, the factor is at least one and
        // Lerp, which clamps t, lands on the target.
        float ratio = 1f / (MAX_FILL_COUNT * 1f) / dist;

        scaleCoffee = objLiquid_Drink.transform.localScale = Vector3.Lerp(scaleCoffee, retCoffee, ratio);

        float value = ++fCountCoffeeML;
        // The level rises 0.02 per 25 counts: count 10 gives 0.008, and count 25 reaches the 0.02
        // cap.
        posEspreso.z = (value / 25f) * 0.02f;


        if (posEspreso.z >= 0.02f)
        {
            posEspreso.z = 0.02f;
        }

        objLiquid_Drink.transform.localPosition = posEspreso;

        // At the cap the width snaps to full, and the completion steps run once, guarded by
        // isFillCoffee.
        if (posEspreso.z >= 0.02f && !isFillCoffee)
        {
            objLiquid_Drink.transform.localScale = retCoffee;

            isFillCoffee = true;

            ShowParticle();
            AddState(Cappuchino_State.GetCoffee);

            // In Silsip mode the portafilter hint is refreshed.
            if (VRConfig.gamemode == (int)Game_Mode.Silsip)
            {
                GameMgr.GetInstance().GetHintObject(ObjectInfo.PorterFilter).DynamicEffect();
            }
        }
    }

    public override void FillCoffee_GetML(float value, int ml)
    {
        FillCoffee(value);

        // Applies the level from value, then overwrites the count with ml, so later FillEspreso
        // calls continue from it.
        fCountCoffeeML = ml;
    }

    public override void FillCoffee(float value)
    {
        if (!objCoffee.activeSelf)
        {
            objCoffee.SetActive(true);
        }

        Vector3 origin = new Vector3(1.2f, 1.2f, 1);

        Vector3 ret = objLiquid_Drink.transform.localScale;
        Vector3 posEspreso = objLiquid_Drink.transform.localPosition;

        // The level is value*0.04, capped at 0.02, so value 0.5 already fills the cup; each call
        // moves the width 4% of the way toward 1.2,1.2,1.
        posEspreso.z = value * 0.04f;

        ret = Vector3.Lerp(ret, origin, 0.04f);

        objLiquid_Drink.transform.localScale = ret;

        if (posEspreso.z >= 0.02f)
        {
            posEspreso.z = 0.02f;
        }

        objLiquid_Drink.transform.localPosition = posEspreso;
        // From z 0.005 (value 0.125) the cup counts as having coffee. At the 0.02 cap, completion
        // runs once and also marks this mType's portafilter as FillEspreso.
        if(posEspreso.z >= 0.005f)
        {
            if(!GetCoffee())
            {
                SetCoffee(true);
            }

            if (posEspreso.z >= 0.02f && !isFillCoffee) 
            {
                isFillCoffee = true;
                ShowParticle();
                AddState(Cappuchino_State.GetCoffee);
                machine.GetPorterFilter((MachineType)mType).AddState(PorterFilterState.FillEspreso);

                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.PorterFilter).DynamicEffect();
                }
            }
        }
        
    }

    protected override bool DynamicCondition()
    {
        // No further dynamic handling once the coffee is complete.
        if (GetCheckState(Cappuchino_State.GetCoffee)) return false;

        return true;
    }

    public void FillMilk(float value)
    {
        Vector3 posEspreso = objLiquid_Drink.transform.localPosition;
        Vector3 ret = objMilk.transform.localScale;
        Color retColor = renderEspreso.material.GetColor("_Color");

        if (!objMilk.activeSelf)
        {
            objMilk.SetActive(true);
        }

        // Outside Game mode, milk is ignored until the espresso level is at least 0.005.
        if (VRConfig.gamemode != (int)Game_Mode.Game && posEspreso.z < 0.005f) return;

        if (value <= 0.7f)
        {
            // Up to value 0.7 only the level rises, from count = 0.02 + value*0.02857; value 0.7
            // gives about 0.04, and anything at 0.039 or more snaps to 0.04. The level never drops
            // here, and the espresso colour moves 1% toward white each call.
            float count = 0.02f + value * 0.02857f;

            if (posEspreso.z < count)
            {
                if (count >= 0.0390f)
                {
                    count = 0.04f;
                }

                posEspreso.z = count;
            }

            retColor = Color.Lerp(retColor, Color.white, 0.01f);
            renderEspreso.material.SetColor("_Color", retColor);

            objLiquid_Drink.transform.localPosition = posEspreso;

            return;
        }

        // Past 0.7 the foam scale moves 10% toward one per call and snaps to one at x 0.95; for
        // example, x 0.9 becomes 0.91.
        ret = Vector3.Lerp(ret, Vector3.one, 0.1f);

        if (ret.x >= 0.95f)
        {
            ret = Vector3.one;
        }

        objMilk.transform.localScale = ret;

        // Vector3.Equals compares exactly, so this branch is reached through the snap to
        // Vector3.one above.
        if (ret.Equals(Vector3.one))
        {
            ShowSuccess();
            AddState(Cappuchino_State.GetMilk);

            // In the Cappuccino theme, finishing the milk ends the steam pitcher hint and this
            // side's fill hint, then reruns DynamicEffect to point to the next step.
            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Cappuccino && bActiveEvent)
            {
                ThemaMgr thema = GameMgr.GetInstance().nCurThema;

                GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).FinishEvent();
                
                if (name.Contains("Left"))
                {
                    thema.GetHintObject(Cappuchino_Info.Fill_CappuLeft).FinishEvent();
                }
                else
                {
                    thema.GetHintObject(Cappuchino_Info.Fill_CappuRight).FinishEvent();
                }

                DynamicEffect();
            }
        }
    }

    public void FillDredge()
    {
        Debug.Log("Calling FillDredge");

        // Each call moves the cinnamon layer 10% toward full scale until x reaches 0.99, then
        // snaps it to one and sets GetCinamon; any later call returns early.
        if (GetCheckState(Cappuchino_State.GetCinamon)) return;

        Vector3 ret = objCinamon.transform.localScale;

        if (ret.x >= 1f) return;
        if (ret.x >= 0.99f)
        {
            ret = Vector3.one;
            objCinamon.transform.localScale = ret;

            AddState(Cappuchino_State.GetCinamon);

            // In Exam mode or any mode valued above it, the order number becomes 3 and no result
            // is reported here.
            if (VRConfig.gamemode >= (int)Game_Mode.Exam)
            {
                nOrderNum = 3;
                ShowParticle();

                Debug.Log("Cappu complete order num : " + nOrderNum);
                return;
            }

            // In other modes the cup shows success, asks GameMgr for the result, and finishes its
            // own event and the shaker hint.
            ShowSuccess();
            GameMgr.GetInstance().Result();

            FinishEvent();

            GameMgr.GetInstance().GetHintObject(ObjectInfo.Cinnamon_Shaker).FinishEvent();
        }
        else
        {
            if (!objCinamon.activeSelf)
            {
                objCinamon.SetActive(true);
            }

            ret = Vector3.Lerp(ret, Vector3.one, 0.1f);
            objCinamon.transform.localScale = ret;
        }
    }

    public bool GetCheckState(Cappuchino_State flag)
    {
        // True only when every bit in flag is set.
        return (cappuState & flag) == flag;
    }

    public void RemoveState(Cappuchino_State flag)
    {
        cappuState &= ~flag;
    }

    public void AddState(Cappuchino_State flag)
    {
        cappuState |= flag;
    }

    public override void Reposit()
    {
        // In Silsip and Exam the cup goes back through the base Reposit; in Game it is destroyed;
        // in any other mode nothing happens.
        if (VRConfig.gamemode == (int)Game_Mode.Silsip || VRConfig.gamemode == (int)Game_Mode.Exam)
        {
            base.Reposit();
        }
        else if (VRConfig.gamemode == (int)Game_Mode.Game)
        {
            Destroy(gameObject);
        }
    }

    public override void TrayDelivery()
    {
        // Only marks the cup as delivered.
        AddState(Cappuchino_State.Delivery);
    }

}
