/*
 * Controls a water handle that shows water, plus steam unless isIce is set, and tracks the cup
 * placed under it. A grab sets the Animator's bOn parameter when the water is off, and release
 * clears it when the water is on. WaterOn and WaterOff switch the visuals and sound and tell the
 * registered cup whether it is being filled. In an active event, the next hint goes to the cup
 * once it has water but no coffee.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterHandle_Renew : ThrowObject_Animation
{
    [SerializeField]
    private GameObject objWater;

    [SerializeField]
    private GameObject objSteam;

    public bool isIce;

    private bool isWater;
    private GameObject objInCup;

    [SerializeField]
    private GameObject objReposit;

    public Animator anim;
    public Collider coll;

    protected override void DynamicInfo()
    {
        base.DynamicInfo();
    }

    public override void AttachEffect()
    {
        isAttach = false;

        if (objWater.activeSelf == false)
        {
            anim.SetBool("bOn", true);
        }
        DynamicEffect();
    }

    public override void DetachEffect()
    {
        base.DetachEffect();

        if (objWater.activeSelf == true)
        {
            anim.SetBool("bOn", false);        
        }
    }

    public override void DynamicEffect()
    {
        if (bActiveEvent)
        {
            HideEffect();

            if (objInCup != null)
            {
                // The cup type is chosen by theme: MakeCoffee expects a MugCup_Renew and
                // FrapeCoffee an IceCup; any other theme gives no hint.
                int nCurIndex = GameMgr.GetInstance().nCurThemaNo;

                switch (nCurIndex)
                {
                    case (int)ThemaInfo.MakeCoffee:
                        MugCup_Renew traMug = objInCup.GetComponent<MugCup_Renew>();
                        if(traMug.GetWater() && !traMug.GetCoffee())
                        {
                            traMug.OnHint();
                        }
                        break;
                    case (int)ThemaInfo.FrapeCoffee:
                        IceCup traIce = objInCup.GetComponent<IceCup>();
                        if (traIce.GetWater() && !traIce.GetCoffee())
                        {
                            traIce.OnHint();
                        }
                        break;
                }
            }
        }
    }

    public void FillWaterState(bool state)
    {
        GameObject traObj = null;

        if((traObj = GetInTheCup()) != null)
        {
            // DontRequireReceiver means a cup without a FillState method is passed over without an
            // error; with no cup registered, nothing is sent.
            traObj.SendMessage("FillState", state, SendMessageOptions.DontRequireReceiver);
        }
    }

    public bool GetWater()
    {
        return objWater.activeSelf;
    }

    public void WaterOn()
    {
        if (objWater.activeSelf == false)
        {
            objWater.SetActive(true);

            if(isIce == false)
            {
                objSteam.SetActive(true);
            }

            GameMgr.GetInstance().RepeatEffectOn3(SoundEffect.Water);

            FillWaterState(true);

            // objReposit is scaled to zero for half a second of real time right after the water
            // starts.
            StartCoroutine(CheckCollider());
        }
    }

    IEnumerator CheckCollider()
    {
        SetCollider(false);

        yield return new WaitForSecondsRealtime(.5f);

        SetCollider(true);
    }

    public void SetCollider(bool state)
    {
        // Restoring always uses this fixed scale, not whatever scale objReposit had before.
        Vector3 origin = new Vector3(0.1f, 0.1f, 0.2f);

        if(state == false)
        {
            objReposit.transform.localScale = Vector3.zero;
            return;
        }

        objReposit.transform.localScale = origin;
    }

    public void WaterOff()
    {
        if (objWater.activeSelf == true)
        {
            GameMgr.GetInstance().RepeatEffectOff3();

            if (isIce == false)
            {
                objSteam.SetActive(false);
            }

            objWater.SetActive(false);

            FillWaterState(false);
        }
    }

    public void SetWater(bool state)
    {
        objWater.SetActive(state);
        isWater = state;
    }

    public void SetInTheCup(GameObject obj)
    {
        objInCup = obj;
    }

    /// <summary>
    /// Clears the registered cup, so later fill messages and hints have no target.
    /// </summary>
    public void OutInTheCup()
    {
        objInCup = null;
    }

    public GameObject GetInTheCup()
    {
        return objInCup;
    }
}
