/*
 * Models a cup in a coffee-making scene. Its preparation progress is kept as bit flags in
 * mugState, and each layer (water, espresso, milk, syrup drizzle) is shown by moving, scaling or
 * tinting child objects. Outside objects call the fill, pump, shake and drizzle methods once per
 * step, while Update advances the hot-water or coffee fill each frame for as long as FillState has
 * switched filling on. The child objects are looked up in DynamicInfo, so they are null until it
 * has run. When a step completes, MachinePractice mode closes hints and may call Result, and
 * OrderPractice mode records progress in nOrderNum.
 */
using UnityEngine;

public class MugCup_Renew : ThrowObject_Renew
{
    /// <summary>
    /// Number of drizzle presses that brings the drizzle alpha to full, because alpha is count / 6.
    /// </summary>
    private const int MAX_DREDGE_COUNT = 6;
    /// <summary>
    /// Number of spoon shakes after a syrup pump that sets MixSpoon and opens drizzling.
    /// </summary>
    private const int MAX_SHAKE_COUNT = 6;
   
    /// <summary>
    /// Target local position of the water surface; the water fill counts as finished once its z
    /// reaches 0.06.
    /// </summary>
    Vector3 vecPosFillWater = Vector3.forward * 0.06f;
    /// <summary>
    /// Target local position that Update moves the coffee layer toward when coffee is already
    /// visible.
    /// </summary>
    Vector3 vecPosFillCoffee = new Vector3(0.0881f, 0.0f, 0.06f);

    /// <summary>
    /// Opaque black. Update tints the after-americano material toward it, and completion waits for
    /// the alpha to reach 1.
    /// </summary>
    Color32 afterCoffeeAlpha = new Color32(0, 0, 0, 255);

    /// <summary>
    /// Sets the size of each fill step, and smaller values give bigger steps; DynamicInfo lowers it
    /// to 50 on the server, which doubles the per-frame movement.
    /// </summary>
    int MAX_FILL_COUNT = 100;

    [SerializeField]
    WaterHandle_Renew handle;
    /// <summary>
    /// True while the cup sits in the machine; it stops InMachine and OutMachine from running twice
    /// in a row.
    /// </summary>
    bool inMachine = false;

    bool isWater = false;
    bool isFirstEspreso = false;
    /// <summary>
    /// Switched by FillState; while it is true, Update raises the liquid every frame.
    /// </summary>
    bool isFillCup;                     

    /// <summary>
    /// The first drizzle press sets this, and from then on presses of the other drizzle type can be
    /// refused (see FillCaramelDredge and FillMochaDredge).
    /// </summary>
    int nDrizleType = -1;               // 0 : Caramel, 1 : Chocolate
    /// <summary>
    /// One counter shared by both drizzle types.
    /// </summary>
    int nCurDredgeCnt = 0;              // Current Dredge Count
    int nCurShakeCnt = 0;

    /// <summary>
    /// Set by Pump_Syrup; ShakeSyrup and both drizzle methods do nothing until it is true.
    /// </summary>
    bool isInSyrup = false;
    /// <summary>
    /// Makes sure the MixSpoon completion in ShakeSyrup runs only once.
    /// </summary>
    bool isCompleteShake = false;
    /// <summary>
    /// Only keeps Spread_Drizzle from showing success more than once.
    /// </summary>
    bool isInDrizzle = false;

    /// <summary>
    /// Looked up by child name in DynamicInfo; whether objCoffee is active is what GetCoffee
    /// reports.
    /// </summary>
    GameObject objLiquid;
    GameObject objLiquid_Drink;
    GameObject objCoffee;

    [SerializeField]
    protected GameObject objMilk;
    [SerializeField]
    GameObject objCaramel;
    [SerializeField]
    GameObject objMocha;
    [SerializeField]
    GameObject objAfterEspreso;

    [SerializeField]
    Renderer[] renderMoca;

    [SerializeField]
    Renderer[] renderCaramel;
    [SerializeField]
    Renderer renderEspreso;

    [SerializeField]
    Renderer renderAmericano;
    [SerializeField]
    Renderer renderAfterAmericano;

    [CEnumFlags]
    MugCup_State mugState = MugCup_State.Idle;

    /// <summary>
    /// Length in seconds of the cooldown after OutMachine, during which InMachine is ignored.
    /// </summary>
    float MAX_IN_MACHINE_TIME = 1.5f;
    /// <summary>
    /// Counted down in Update; InMachine acts only once it is at or below zero.
    /// </summary>
    float current_outmachine_time;

    protected float MAX_COUNT_ML = 50.0f;
    /// <summary>
    /// Counts calls to FillEspreso, one unit per call; with alpha = count / 25, the 25th call
    /// reaches full opacity.
    /// </summary>
    protected float fCountCoffeeML;

    /// <summary>
    /// Refreshes the next-step hint, but only while the cup is held.
    /// </summary>
    public override void OnHint()
    {
        base.OnHint();

        if (isAttach)
        {
            DynamicEffect();
        }

    }
    /// <summary>
    /// Transform.Find returns null when no child has that name, so reading .gameObject throws if
    /// "Liquid", "Liquid_Coffee" or "coffee" is missing.
    /// </summary>
    protected override void DynamicInfo()
    {
        objLiquid = transform.Find("Liquid").gameObject;
        objLiquid_Drink = transform.Find("Liquid_Coffee").gameObject;
        objCoffee = objLiquid_Drink.transform.Find("coffee").gameObject;

        if (VRConfig.isServer)
        {
             MAX_FILL_COUNT = 50;
        }
    }

    /// <summary>
    /// Marks the cup as picked up before DynamicEffect works out the next hint from the flags.
    /// </summary>
    public override void AttachEffect()
    {
        AddState(MugCup_State.PickMugCup);
        DynamicEffect();
    }
	/// <summary>
	/// Chooses the next hint from the current flags. Because GetCheckState needs all the bits it is
	/// given, later steps also pass the earlier checks, so the fullest combination is tested first.
	/// Example: with PumpCaramel and GetCoffee set, the first check fails for lack of MixSpoon and
	/// the second shows the bar spoon.
	/// </summary>
	public override void DynamicEffect()
	{
		if (bActiveEvent)
		{
            HideEffect();

            ThemaMgr thema = GameMgr.GetInstance().nCurThema;

            switch (GameMgr.GetInstance().nCurThemaNo)
            {
                case 2:
                    {
                        // Theme 2: with no water yet, the hint points at the hot dispenser
                        // trigger; with water but no coffee, it shows the fill hint; while
                        // OffHandle_Water is set, it points back at the trigger.
                        if (!GetWater())
                        {
                            thema.GetHintObject(AmericanoHot_Info.DIspenserHotTrg).OnHint();
                            return;
                        }

                        if (!GetCheckState(MugCup_State.OffHandle_Water))
                        {
                            if (GetWater() && (!GetCoffee()))
                            {
                                thema.Show_FillHint();

                            }
                        }
                        else
                        {
                            thema.GetHintObject(AmericanoHot_Info.DIspenserHotTrg).OnHint();
                        }

                        

                    }
                    break;
                    // 카라멜
                case 6:
                    {
                        // Themes 6 and 7 follow the order coffee, syrup pump, spoon mix, drizzle,
                        // and when no coffee is in the cup yet the fill hint is shown.
                        if (GetCheckState(MugCup_State.MixSpoon | MugCup_State.PumpCaramel | MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Dredge_Caramel).OnHint();
                        }
                        else if (GetCheckState(MugCup_State.PumpCaramel | MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.BarSpoon).OnHint();
                        }
                        else if (GetCheckState(MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Caramel_Trigger).OnHint();
                        }
                        else
                        {
                            thema.Show_FillHint();
                        }
                    }
                    break;


                // 초코
                case 7:
                    {
                        if (GetCheckState(MugCup_State.MixSpoon | MugCup_State.PumpChoco | MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Dredge_Choco).OnHint();
                        }
                        else if (GetCheckState(MugCup_State.PumpChoco | MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.BarSpoon).OnHint();
                        }
                        else if (GetCheckState(MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Choco_Trigger).OnHint();
                        }
                        else
                        {
                            thema.Show_FillHint();
                        }
                    }
                    break;
            }
        }
	}
	/// <summary>
	/// Clears the pick-up flag, then closes the hint that matches the current flags.
	/// </summary>
	public override void DetachEffect()
    {
        RemoveState(MugCup_State.PickMugCup);
        DeDynamicEffect();
    }
    /// <summary>
    /// Works out the hint from the flags the same way DynamicEffect does and closes it. If the
    /// flags changed while the cup was held, the hint closed is the one for the new flags. Theme 2
    /// closes all its hints whatever the flags are.
    /// </summary>
    public override void DeDynamicEffect()
    {
        
        if (bActiveEvent)
        {
            ShowEffect();

            ThemaMgr thema = GameMgr.GetInstance().nCurThema;

            switch (GameMgr.GetInstance().nCurThemaNo)
            {
                case 2:
                    {
                        thema.GetHintObject(AmericanoHot_Info.DIspenserHotTrg).FinishEvent();
                        thema.Hide_ArrayHint3();
                        thema.GetHintObject(AmericanoHot_Info.MugCupFillEffect).FinishEvent();

                        thema.Hide_FillHint();
                    }
                    break;
                // 카라멜
                case 6:
                    {
                        if (GetCheckState(MugCup_State.MixSpoon | MugCup_State.PumpCaramel | MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Dredge_Caramel).FinishEvent();
                        }
                        else if (GetCheckState(MugCup_State.PumpCaramel | MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.BarSpoon).FinishEvent();
                        }
                        else if (GetCheckState(MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Caramel_Trigger).FinishEvent();
                        }
                        else
                        {
                            thema.Hide_FillHint();
                            thema.GetHintObject(CaramelM_Info.Fill_MugCup).FinishEvent();
                        }
                    }
                    break;


                // 초코
                case 7:
                    {
                        if (GetCheckState(MugCup_State.MixSpoon | MugCup_State.PumpChoco | MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Dredge_Choco).FinishEvent();
                        }
                        else if (GetCheckState(MugCup_State.PumpChoco | MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.BarSpoon).FinishEvent();
                        }
                        else if (GetCheckState(MugCup_State.GetCoffee))
                        {
                            GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Choco_Trigger).FinishEvent();
                        }
                        else
                        {
                            thema.Hide_FillHint();
                            thema.GetHintObject(CafeMocha_Info.Fill_MugCup).FinishEvent();
                        }
                    }
                    break;
            }
        }
    }



    /// <summary>
    /// Counts down the re-entry cooldown and, while isFillCup is set, moves one fill step per
    /// frame.
    /// </summary>
    void Update()
    {
        if( current_outmachine_time > 0f)
        {
            current_outmachine_time -= Time.deltaTime;
        }

        if (isFillCup)
        {

            if (!objLiquid.activeSelf)
            {
                objLiquid.SetActive(true);
            }

            // With coffee still hidden this is a plain water fill; otherwise the water is poured
            // over coffee and the after-espresso layer is animated.
            if (!objCoffee.activeSelf)
            {
                Vector3 vecPos = objLiquid.transform.localPosition;

                // Already full, so nothing to do until FillState stops the fill.
                if (vecPos.z >= 0.06f)
                {
                    return;
                }
                float distanceOld = Vector3.Distance(vecPos, vecPosFillWater);

                // Dividing by the remaining distance makes Lerp move a fixed distance each frame.
                // With MAX_FILL_COUNT 100 the step is 0.02 / 50 = 0.0004 units; at a distance of
                // 0.06 the fraction is about 0.0067. Once the distance is under one step the
                // fraction goes past 1, and Lerp clamps it, landing exactly on the target.
                float lerpValue = (0.02f * (1 / (MAX_FILL_COUNT * 0.5f))) / distanceOld;

                vecPos = objLiquid.transform.localPosition = Vector3.Lerp(vecPos, vecPosFillWater, lerpValue);

                // On reaching the surface the fill stops, GetWater becomes true, and the drink
                // layer is raised to the same height.
                if (vecPos.z >= 0.06f)
                {
                    Debug.Log("Here MugCupr");
                    isFillCup = false;
                    isWater = true;

                    Vector3 vecPos2 = objLiquid_Drink.transform.localPosition;
                    vecPos2.z = vecPos.z;
                    objLiquid_Drink.transform.localPosition = vecPos2;

                    // The flag check makes the success effect play only once.
                    if (!GetCheckState(MugCup_State.FillWater))
                    {
                        AddState(MugCup_State.FillWater);
                        ShowSuccess();
                    }

                    ThemaMgr thema = GameMgr.GetInstance().nCurThema;

                    // Theme 2 moves the hint from the dispenser trigger to the dispenser.
                    if (GameMgr.GetInstance().nCurThemaNo == 2)
                    {
                        thema.GetHintObject(AmericanoHot_Info.DIspenserHotTrg).FinishEvent();
                        HideEffect();
                        thema.GetHintObject(AmericanoHot_Info.DispenserHot).OnHint();
                    }
                }
            }
            else
            {
                if (!objAfterEspreso.activeSelf)
                {
                    objAfterEspreso.SetActive(true);
                }

                Vector3 vecPos = objLiquid_Drink.transform.localPosition;
                // The current material colour is read every frame so that the tint builds up step
                // by step.
                Color col = renderAfterAmericano.material.GetColor("_BaseColor");
                if (vecPos.z >= 0.06f)
                {
                    return;
                }

                float distanceOld = Vector3.Distance(vecPos, vecPosFillCoffee);

                float lerpValue = (0.02f * (1 / (MAX_FILL_COUNT * 0.5f))) / distanceOld;
              
                vecPos = objLiquid_Drink.transform.localPosition = Vector3.Lerp(vecPos, vecPosFillCoffee, lerpValue);

                // The colour fraction is 1 / (100 * 0.1) = 0.1 at MAX_FILL_COUNT 100 and 0.2 at
                // 50. Starting from alpha 0 at 0.1 per frame, alpha reaches 0.95 after 29 frames
                // and is then set to 1.
                float num = 1 / (MAX_FILL_COUNT * 0.1f);
                col = Color.Lerp(col, afterCoffeeAlpha, num);

                if (col.a >= 0.95f)
                {
                    col.a = 1;
                }

                objLiquid_Drink.transform.localPosition = vecPos;
                renderAfterAmericano.material.SetColor("_BaseColor", col);

                // Completion needs both the target height and full alpha, and it runs only if
                // FillWater is not yet set.
                if (vecPos.z >= 0.06f && col.a >= 1 && !GetCheckState(MugCup_State.FillWater))
                {
                    AddState(MugCup_State.FillWater);
                    ShowSuccess();

                    if (!objCoffee.activeSelf)
                    {
                        objCoffee.SetActive(true);
                    }

                    // MachinePractice ends the exercise by closing the cup and espresso-cup hints
                    // and calling Result; OrderPractice records step 1 in nOrderNum.
                    if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
                    {
                        FinishEvent();
                        GameMgr.GetInstance().GetHintObject(ObjectInfo.EspresoCup_Left).FinishEvent();
                        GameMgr.GetInstance().GetHintObject(ObjectInfo.EspresoCup_Right).FinishEvent();

                        GameMgr.GetInstance().Result();
                    }
                    else if (VRConfig.gamemode == (int)Gamemode.OrderPractice)
                    {
                        nOrderNum = 1;
                    }

                }

            
            }
            
        }
    }

	/// <summary>
	/// Becomes true only when Update finishes a plain water fill.
	/// </summary>
	public bool GetWater()
    {
        return isWater;
    }

    #region Machine Sequence
    /// <summary>
    /// Any type other than 1 is treated as caramel. A second pump of the same type is ignored; the
    /// first sets isInSyrup, which opens ShakeSyrup.
    /// </summary>
    public void Pump_Syrup(int type) // 0 Caramel, 1 Choco
    {
        MugCup_State state_type = type == 1 ? MugCup_State.PumpChoco : MugCup_State.PumpCaramel;

        if (GetCheckState(state_type))
        {
            return;
        }

        isInSyrup = true;
        ShowSuccess();

        AddState(state_type);

        GameMgr instance = GameMgr.GetInstance();

        switch (instance.nCurThemaNo)
        {
            case 6:
                instance.GetHintObject(ObjectInfo.Pump_Caramel).FinishEvent();

                instance.GetHintObject(ObjectInfo.Pump_Caramel_Trigger).FinishEvent();
                break;
            
            case 7:
                instance.GetHintObject(ObjectInfo.Pump_Choco).FinishEvent();

                instance.GetHintObject(ObjectInfo.Pump_Choco_Trigger).FinishEvent();
                break;
        }

		// On the server the hint is worked out directly; elsewhere OnHint does it, and only while
		// the cup is held.
		if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
		{
            if (VRConfig.isServer)
			{
                DynamicEffect();
			}
			else
			{
                OnHint();
            }
		}
    }

    /// <summary>
    /// Only the first call shows success.
    /// </summary>
    public void Spread_Drizzle()
    {
        if (isInDrizzle)
        {
            return;
        }

        isInDrizzle = true;
        ShowSuccess();
    }

    /// <summary>
    /// Runs one espresso step. From then on, every call made after GetCoffee is set sends
    /// EmptyCoffee to the parent. DontRequireReceiver means no error is raised if the parent has no
    /// such method.
    /// </summary>
    public void FillEspreso_Parent(GameObject parent)
    {
        FillEspreso();
        if (GetCheckState(MugCup_State.GetCoffee))
        {
            parent.SendMessage("EmptyCoffee", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Each call is one unit of pouring. If the cup already holds water or milk, the americano
    /// layer gets more opaque; otherwise this is the first shot and the drink layer is scaled and
    /// raised.
    /// </summary>
    public void FillEspreso()
    {
        // No more pouring after 50 counted units.
        if (fCountCoffeeML > 50)
        {
            return;
        }

        // 우유 치려 따라온 경우
        if (GetWater() || GetCheckState(MugCup_State.GetMilk))
        {
            // Once SetSuccess has run, further pours into water or milk change nothing.
            if (!GetSuccess())
            {
                if (!objCoffee.activeSelf)
                {
                    objCoffee.SetActive(true);
                }

                if (!objAfterEspreso.activeSelf)
                {
                    objAfterEspreso.SetActive(true);
                }

                Color col = renderAmericano.material.GetColor("_BaseColor");

                fCountCoffeeML = fCountCoffeeML + 1;

                // Opacity grows 1 / 25 per call, so 10 calls give 0.4 and the 25th call gives 1,
                // which completes the step.
                col.a = fCountCoffeeML / 25.0f;

               if (col.a >= 1)
                {
                    col.a = 1;
                }

                renderAmericano.material.SetColor("_BaseColor", col);

                if (col.a >= 1)
                {
                    SetSuccess();
                    AddState(MugCup_State.GetCoffee);

                    if (VRConfig.gamemode == (int)Gamemode.OrderPractice)
                    {
                        nOrderNum = 1;
                    }

                    if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
                    {
                        ShowSuccess();
                        FinishEvent();
                        ThemaMgr thema = GameMgr.GetInstance().nCurThema;

                        switch (GameMgr.GetInstance().nCurThemaNo)
                        {
                            case 2:
                                thema.Hide_ArrayHint3();
                                thema.GetHintObject(AmericanoHot_Info.DIspenserHotTrg).FinishEvent();
                                thema.GetHintObject(AmericanoHot_Info.DispenserHot).FinishEvent();
                                GameMgr.GetInstance().Result();
                                break;
                            // Theme 12 clears nOrderNum after success in MachinePractice.
                            case 12:
                                nOrderNum = 0;
                                break;

                        }
                    }
                    else
                    {
                        // Outside MachinePractice, completion shows only a particle.
                        ShowParticle();
                    }
                }

               
            }
        }

        // 제일 처음 샷을 따룰경우
        else
        {
            // The first-shot branch stops once GetCoffee is set.
            if (GetCheckState(MugCup_State.GetCoffee))
            {
                return;
            }

            Color col = renderAmericano.material.GetColor("_BaseColor");

            // The first shot makes the americano layer fully opaque straight away; only its height
            // and scale are animated.
            if (col.a < 1)
            {
                col.a = 1;
                renderAmericano.material.SetColor("_BaseColor", col);
            }

            if (!objCoffee.activeSelf)
            {
                objCoffee.SetActive(true);
            }
            Vector3 vecPos = new Vector3(1, 1, 1);
            Vector3 vecScale = objLiquid_Drink.transform.localScale;

            Vector3 vecPos2 = objLiquid_Drink.transform.localPosition;

            float distanceOld = Vector3.Distance(vecScale, vecPos);

            // Same fixed-step trick as in Update: at MAX_FILL_COUNT 100 the scale moves 0.01
            // toward (1,1,1) per call, and Lerp's clamp stops it at exactly one.
            float lerpValue = (1 / (MAX_FILL_COUNT * 1f)) / distanceOld;

            vecScale = objLiquid_Drink.transform.localScale = Vector3.Lerp(vecScale, vecPos, lerpValue);

            fCountCoffeeML = fCountCoffeeML + 1;

            // Height is count / 25 * 0.03, capped at 0.03: 10 calls give 0.012, and the 25th call
            // reaches the cap and completes the shot.
            vecPos2.z = (fCountCoffeeML / 25.0f) * 0.03f;

            if (vecPos2.z >= 0.03f)
            {
                vecPos2.z = 0.03f;
            }

            objLiquid_Drink.transform.localPosition = vecPos2;


            if (vecPos2.z >= 0.03f)
            {
                // isFirstEspreso set here means FillCoffee's first full-value call will not be
                // skipped.
                isFirstEspreso = true;
                ShowSuccess();
                SetSuccess();
                AddState(MugCup_State.GetCoffee);

                if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
                {
                    ThemaMgr thema = GameMgr.GetInstance().nCurThema;

                    switch (GameMgr.GetInstance().nCurThemaNo)
                    {
                        // Each theme closes its fill hints and shows the next step's hint; theme 2
                        // casts thema to Americano_Hot to hide all its hints.
                        case 6:
                            OnHint();
                            thema.Hide_FillHint();
                            thema.GetHintObject(CaramelM_Info.Fill_MugCup).FinishEvent();
                            break;
                        case 2:
                            ((Americano_Hot)thema).HideAll();
                            OnHint();
                            break;
                        case 7:
                            OnHint();
                            thema.Hide_FillHint();
                            thema.GetHintObject(CafeMocha_Info.Fill_MugCup).FinishEvent();
                            break;

                    }
                }
            }
        }
    }
    /// <summary>
    /// The caller gives the progress directly as the alpha, with no clamping. Success fires once,
    /// at the first value of 1 or more, and only if SetSuccess has not run yet.
    /// </summary>
    public void Fill_In_The_Espreso(float value)
    {
        Color col = renderAmericano.material.GetColor("_BaseColor");

        col.a = value;

        renderAmericano.material.SetColor("_BaseColor", col);

        if (value >= 1.0f && !GetSuccess())
        {
            SetSuccess();
            ShowSuccess();

            ThemaMgr thema = GameMgr.GetInstance().nCurThema;

            if (GameMgr.GetInstance().nCurThemaNo == 2)
            {
                thema.Hide_ArrayHint3();
                FinishEvent();
            }
        }
    }

    /// <summary>
    /// Switches Update's fill on or off and mirrors that in OffHandle_Water, which DynamicEffect,
    /// InMachine and OutMachine read as "still filling".
    /// </summary>
    public void FillState(bool state)
    {
        isFillCup = state;

        if (state)
        {
            AddState(MugCup_State.OffHandle_Water);
        }
        else
        {
            RemoveState(MugCup_State.OffHandle_Water);
        }
    }

    /// <summary>
    /// Does nothing if the cup is already in the machine or still in the post-removal cooldown. The
    /// InMachine flag and particle appear only the first time and only when bActiveEvent is set.
    /// Grabbing is turned off while the cup is detached and snapped to pos, then turned on again.
    /// </summary>
    public void InMachine(Transform pos)
    {
        if( !inMachine && current_outmachine_time <= 0f)
        {
            inMachine = true;
            if (!GetCheckState( MugCup_State.InMachine ) && bActiveEvent)
            {
                ShowParticle();
                AddState(MugCup_State.InMachine);
            }

            grabbable.enabled = false;
            DetachObject();

            gameObject.transform.position = pos.position;
            gameObject.transform.rotation = pos.rotation;
            grabbable.enabled = true;

            HideEffect();

            ThemaMgr thema = GameMgr.GetInstance().nCurThema;

            // Theme 2: if there is no water yet or filling is still on, the hint moves to the
            // dispenser; otherwise the cup's own effect is shown again.
            if (GameMgr.GetInstance().nCurThemaNo == 2)        // 에스프레소 메이커
            {
                if (!GetWater() || GetCheckState(MugCup_State.OffHandle_Water))
                {
                    thema.GetHintObject(AmericanoHot_Info.DIspenserHotTrg).FinishEvent();
                    thema.GetHintObject(AmericanoHot_Info.DispenserHot).OnHint();
                }
                else
                {
                    ShowEffect();
                }
            }
        }
    }

    /// <summary>
    /// Starts the 1.5 s cooldown that Update counts down, so contact right after removal does not
    /// send the cup straight back into the machine.
    /// </summary>
    public void OutMachine()
    {
        if (inMachine)
        {
            current_outmachine_time = MAX_IN_MACHINE_TIME;

            inMachine = false;

            ThemaMgr thema = GameMgr.GetInstance().nCurThema;

            if (GameMgr.GetInstance().nCurThemaNo == 2)
            {
                handle.FinishEvent();
                
                // Theme 2 points back at the dispenser trigger if water is still missing or
                // filling is on.
                if (!GetWater() || GetCheckState(MugCup_State.OffHandle_Water))
                {
                    thema.GetHintObject(AmericanoHot_Info.DIspenserHotTrg).OnHint();
                }
            }
        }
    }

	/// <summary>
	/// Clears the in-machine state and closes the handle's event only if the cup was in the
	/// machine.
	/// </summary>
	public void RestoreComponent()
	{
        if (inMachine)
			handle.FinishEvent();

        inMachine = false;
	}

	/// <summary>
	/// Height is value * 0.03, so a value of 0.5 puts the layer at z 0.015. The first call with a
	/// value of 1 or more only sets isFirstEspreso and returns without moving anything; later calls
	/// apply the height. Scale closes 2% of its gap to (1,1,1) on each call.
	/// </summary>
	public void FillCoffee(float value)
    {
        if (!objCoffee.activeSelf)
        {
            objCoffee.SetActive(true);
        }

        float fheight = value * 0.03f;
        
        if (fheight >= 0.03f)
        {
            

            if (isFirstEspreso == false)
            {
                isFirstEspreso = true;
                return;
            }
        }

        Vector3 vecPos = new Vector3(1, 1, 1);
        Vector3 vecScale = objLiquid_Drink.transform.localScale;

        Vector3 vecPos2 = objLiquid_Drink.transform.localPosition;
        vecPos2.z = fheight;
        objLiquid_Drink.transform.localPosition = vecPos2;

        vecScale = Vector3.Lerp(vecScale, vecPos, 0.02f);

        objLiquid_Drink.transform.localScale = vecScale;
    }


    /// <summary>
    /// Value is milk progress from 0 to 1. Each call moves the espresso tint 10% of the way toward
    /// white and the milk scale 10% of the way toward 0.85. The drink layer height is value * 0.07,
    /// so a value of 0.5 means z 0.035.
    /// </summary>
    public void FillMilk(float value)
    {
        if (GetCheckState(MugCup_State.GetMilk))      return;

        Vector3 vecPos = objLiquid_Drink.transform.localPosition;
        Vector3 vecScale = objMilk.transform.localScale;
        Color col = renderEspreso.material.GetColor("_BaseColor");

        if (!objMilk.activeSelf)
        {
            objMilk.SetActive(true);

        }

        float fheight = value * 0.07f;

        col = Color32.Lerp(col, Color.white, 0.1f);
        renderEspreso.material.SetColor("_BaseColor", col);

        vecScale = Vector3.Lerp(vecScale, Vector3.one * 0.85f, 0.1f);
        objMilk.transform.localScale = vecScale;

        // Enough Milk. 
        if (value >= 1.0f)
        {
            ShowSuccess();

            AddState(MugCup_State.GetMilk);
            if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
            {
                GameMgr.GetInstance().GetHintObject(ObjectInfo.SteamPitcher).FinishEvent();
                GameMgr.GetInstance().GetHintObject(ObjectInfo.Cup_Hot_FillEffect).FinishEvent();

                OnHint();

                if (VRConfig.isServer)
				{
                    DynamicEffect();
				}
            }
        }
       

        // The layer only ever rises: a lower target skips the position write, but the tint and
        // scale above have already been applied.
        if (vecPos.z < fheight)
        {
            vecPos.z = fheight;
        }
        else
          return;


        objLiquid_Drink.transform.localPosition = vecPos;
    }

    #region Caramel
    /// <summary>
    /// Needs a pumped syrup and no MixSpoon yet. Each call plays the spoon sound and counts one
    /// shake; the sixth shake sets MixSpoon, after which calls return at once.
    /// </summary>
    public void ShakeSyrup()
    {
        if (GetCheckState(MugCup_State.MixSpoon))
            return;

        if (isInSyrup)
        {
            if (nCurShakeCnt > MAX_SHAKE_COUNT)
                return;

            GameMgr.GetInstance().PlayOntShotSound(SoundEffect.Spoon);

            nCurShakeCnt++;

            if (nCurShakeCnt == MAX_SHAKE_COUNT && !isCompleteShake)
            {
                isCompleteShake = true;

                ShowSuccess();
                AddState(MugCup_State.MixSpoon);
                GameMgr instance = GameMgr.GetInstance();

                // Themes 6 and 7 both move the hint from the bar spoon to the milk box.
                switch (instance.nCurThemaNo)
                {
                    case 6:
                        {
                            FinishEvent();

                            instance.GetHintObject(ObjectInfo.BarSpoon).FinishEvent();
                            instance.GetHintObject(ObjectInfo.MilkBox).OnHint();

                        }
                        break;

                    case 7:
                        {
                            FinishEvent();

                            instance.GetHintObject(ObjectInfo.BarSpoon).FinishEvent();
                            instance.GetHintObject(ObjectInfo.MilkBox).OnHint();
                        }
                        break;
                }
            }
        }
    }

    #endregion

    #region Drizzle
    /// <summary>
    /// Needs a pumped syrup and all six shakes. In OrderPractice a press is refused once chocolate
    /// drizzle has started or the count is over 6; in MachinePractice the same refusal applies only
    /// outside theme 6.
    /// </summary>
    public void FillCaramelDredge()
    {
        if (GetCheckState(MugCup_State.DrizzleCaramel))        return;

        if (isInSyrup)
        {
            if (nCurShakeCnt >= MAX_SHAKE_COUNT)
            {
                if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
                {
                    if ((nDrizleType == 1 || nCurDredgeCnt > MAX_DREDGE_COUNT) && GameMgr.GetInstance().nCurThemaNo != 6)
                        return;
                }
                else if (VRConfig.gamemode == (int)Gamemode.OrderPractice)
                {
                    if (nDrizleType == 1 || nCurDredgeCnt > MAX_DREDGE_COUNT)
                        return;
                }
              

                nDrizleType = 0;
                // The count goes up before the full-alpha check, so presses made after the alpha
                // is full still count.
                nCurDredgeCnt++;

                Debug.Log("Drizzle Caramel Counting : " + nCurDredgeCnt.ToString());

                Color col = renderCaramel[0].material.GetColor("_BaseColor");

                if (col.a >= 1.0f)
                {
                    return;
                }

                if (!objCaramel.activeSelf)
                {
                    objCaramel.SetActive(true);
                }

                // Alpha is count / 6: five presses give 0.833, under the 0.92 threshold, so only
                // the sixth press snaps it to 1 and completes the drizzle.
                col.a = nCurDredgeCnt * 1.0f / MAX_DREDGE_COUNT;

                if (col.a >= 0.92f)
                {
                    col.a = 1;
                    ShowSuccess();
                    AddState(MugCup_State.DrizzleCaramel);

                    if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
                    {
                        GameMgr.GetInstance().Result();
                        FinishEvent();

                        GameMgr.GetInstance().GetHintObject(ObjectInfo.Dredge_Caramel).FinishEvent();
                    }
                    else if (VRConfig.gamemode == (int)Gamemode.OrderPractice)
                    {
                        // OrderPractice records step 4 for caramel.
                        nOrderNum = 4;
                    }
                }

                // Both caramel renderers get the same colour.
                renderCaramel[0].material.SetColor("_BaseColor", col);
                renderCaramel[1].material.SetColor("_BaseColor", col);
            }
        }
    }

    /// <summary>
    /// Chocolate version of FillCaramelDredge: it refuses once caramel has started, is exempt from
    /// the MachinePractice refusal in theme 7, and records step 5 in OrderPractice.
    /// </summary>
    public void FillMochaDredge()
    {
        if (GetCheckState(MugCup_State.DrizzleChoco))
            return;

        if (isInSyrup)
        {
            if (nCurShakeCnt >= MAX_SHAKE_COUNT)
            {
                if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
                {
                    if ((nDrizleType == 0 || nCurDredgeCnt > MAX_DREDGE_COUNT) && GameMgr.GetInstance().nCurThemaNo != 7)
                        return;
                }
                else if (VRConfig.gamemode == (int)Gamemode.OrderPractice)
                {
                    if (nDrizleType == 0 || nCurDredgeCnt > MAX_DREDGE_COUNT)
                        return;
                }
               
                nDrizleType = 1;
                nCurDredgeCnt++;

                Debug.Log("Drizzle Caramel Counting : " + nCurDredgeCnt.ToString());

                Color col = renderMoca[0].material.GetColor("_BaseColor");

                if (col.a >= 1.0f)
                {
                    return;
                }

                if (!objMocha.activeSelf)
                {
                    objMocha.SetActive(true);
                }

                // Same count / 6 rule as caramel, so the sixth press completes the drizzle.
                col.a = nCurDredgeCnt * 1.0f / MAX_DREDGE_COUNT;

                if (col.a >= 0.92f)
                {
                    col.a = 1;
                    ShowSuccess();
                    AddState(MugCup_State.DrizzleChoco);
                    if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
                    {
                        GameMgr.GetInstance().Result();
                        FinishEvent();
                        GameMgr.GetInstance().GetHintObject(ObjectInfo.Dredge_Choco).FinishEvent();

                    }
                    else if (VRConfig.gamemode == (int)Gamemode.OrderPractice)
                    {
                        nOrderNum = 5;
                    }
                }
                renderMoca[0].material.SetColor("_BaseColor", col);
                renderMoca[1].material.SetColor("_BaseColor", col);
            }
        }
    }

    #endregion
    #endregion



    /// <summary>
    /// Reports whether the coffee object is visible, which is separate from the GetCoffee flag.
    /// </summary>
    public bool GetCoffee()
    {
        return objCoffee.activeSelf;
    }

	/// <summary>
	/// True only if every bit of flag is set. For example, with PumpCaramel | GetCoffee set, asking
	/// for MixSpoon | PumpCaramel | GetCoffee gives false and asking for GetCoffee gives true.
	/// </summary>
	public bool GetCheckState(MugCup_State flag)
    {
        return ((mugState & flag) == flag);
    }
    /// <summary>
    /// Clears only the given bits; clearing bits that are not set changes nothing.
    /// </summary>
    public void RemoveState(MugCup_State flag)
    {
        mugState &= ~flag;
    }

    /// <summary>
    /// Sets the given bits; setting them again changes nothing.
    /// </summary>
    public void AddState(MugCup_State flag)
    {
        mugState |= flag;
    }

	/// <summary>
	/// MachinePractice returns the cup through the base class and OrderPractice destroys it; in any
	/// other mode nothing happens.
	/// </summary>
	public override void Reposit()
	{
		if (VRConfig.gamemode == (int)Gamemode.MachinePractice)
		{
            base.Reposit();
		}
        else if (VRConfig.gamemode == (int)Gamemode.OrderPractice)
		{
            Destroy(gameObject);
		}
    }
}
