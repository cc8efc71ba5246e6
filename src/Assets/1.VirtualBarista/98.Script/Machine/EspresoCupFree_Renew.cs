/*
 * Defines an espresso cup variant whose level is the z scale of objCoffee, filling to 0.8 instead
 * of the base cup's 1. It fills step by step in FillEspreso (0.8 per 25 counts) or from a
 * normalised value in FillCoffee, and sets GetCoffee at the 0.8 cap. Its drain condition is always
 * false, and in Game mode Reposit destroys it unless it is tagged FoodProp.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EspresoCupFree_Renew : EspresoCup_Renew
{
    protected override void DynamicInfo()
    {
        base.DynamicInfo();

        baseRender = transform.Find("body").GetComponent<Renderer>();
        // The material is taken only when the body has a Renderer.
        if( baseRender != null )
        {
            baseMaterial = baseRender.material;
        }
    }

    protected override bool LoopCondition()
    {
        // Always false, unlike the base cup, which returns true while on the floor with coffee
        // left.
        return false;
    }

    protected override void DeductionCondition()
    {
        // Each call moves z 1% toward 0 (0.8 becomes 0.792). At or below 0.4 the cup resets its
        // scale, coffee flag, sound and GetCoffee.
        Vector3 ret = objCoffee.transform.localScale;
        Vector3 origin = new Vector3(1f, 1f, 0);

        if (ret.z - 0.4f <= 0)
        {
            ret = origin;
            objCoffee.SetActive(false);
            SetCoffee(false);
            StopLiquidSound();
            RemoveState(EspressoState.GetCoffee);
        }
        else
        {
            ret = Vector3.Lerp(ret, origin, 0.01f);
        }

        objCoffee.transform.localScale = ret;
    }

    public void FillEspreso_Parent(GameObject parent)
    {
        FillEspreso();

        if(GetCheckState(EspressoState.GetCoffee))
        {
            parent.SendMessage("EmptyCoffee", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void FillEspreso()
    {
        if (fCountCoffeeML > 50f)
        {
            return;
        }

        if (GetCheckState(EspressoState.GetCoffee)) return;

        if (!objCoffee.activeSelf)
        {
            objCoffee.SetActive(true);
        }

        Vector3 ret = objCoffee.transform.localScale;
        // The target keeps the current z, so the lerp only widens x and y 3% toward 1.5. z then
        // comes from the count: count 10 gives 0.32, and count 25 reaches the 0.8 cap.
        Vector3 origin = new Vector3(1.5f, 1.5f, ret.z);

        ret = Vector3.Lerp(ret, origin, 0.03f);

        float value = ++fCountCoffeeML;
        ret.z = (value / 25f) * 0.8f;

        if (ret.z >= 0.8f)
        {
            ret.z = 0.8f;
        }

        objCoffee.transform.localScale = ret;
        if (ret.z >= 0.8f)
        {
            objCoffee.transform.localScale = ret;

            if (!GetCoffee())
            {
                SetCoffee(true);

                ShowParticle();
                AddState(EspressoState.GetCoffee);

                Debug.Log("machine : " + (machine?.ToString()) + ", mtype : " + mType);

                
                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.PorterFilter).DynamicEffect();
                }

                if (VRConfig.gamemode == (int)Game_Mode.Game)
                {
                    // In Game mode the order number is reset to 0 when the cup fills.
                    nOrderNum = 0;
                }
            }
            return;
        }
    }

    public override void FillCoffee_GetML(float value, int ml)
    {
        FillCoffee(value);

        // The stored count is replaced with ml after the visual update.
        fCountCoffeeML = ml;
    }


    public override void FillCoffee(float value)
    {
        if (!objCoffee.activeSelf)
        {
            objCoffee.SetActive(true);
        }

        Vector3 ret = objCoffee.transform.localScale;
        Vector3 origin = new Vector3(1.5f, 1.5f, ret.z);

        // Game mode widens 1.55% per call and other modes 0.95%. z is value*0.8, capped at 0.8, so
        // value 1 fills the cup.
        if (VRConfig.gamemode == (int)Game_Mode.Game)
        {
            ret = Vector3.Lerp(ret, origin, 0.0155f);
        }
        else
        {
            ret = Vector3.Lerp(ret, origin, 0.0095f);
        }

        ret.z = value * 0.8f;

        if (ret.z >= 0.8f)
        {
            ret.z = 0.8f;
        }

        objCoffee.transform.localScale = ret;

        if (ret.z >= 0.8f)
        {
            if (!GetCoffee())
            {
                SetCoffee(true);
                ShowParticle();
                AddState(EspressoState.GetCoffee);

                machine.GetPorterFilter((MachineType)mType).AddState(PorterFilterState.FillEspreso);
                if (VRConfig.gamemode == (int)Game_Mode.Silsip)
                {
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.PorterFilter).DynamicEffect();
                }

                if (VRConfig.gamemode == (int)Game_Mode.Game)
                {
                    nOrderNum = 0;
                }
            }
            return;
        }
    }

    public override void Reposit()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Silsip || VRConfig.gamemode == (int)Game_Mode.Exam)
        {
            base.Reposit();
        }
        else if (VRConfig.gamemode == (int)Game_Mode.Game)
        {
            Debug.Log("Call Reposit");
            // In Game mode a cup tagged FoodProp is kept, and any other cup is destroyed.
            if (gameObject.tag.Equals("FoodProp"))
            {
                return;
            }
            Destroy(gameObject);
        }
    }
}
