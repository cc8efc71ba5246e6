/*
 * Cup that takes espresso. It seats itself in an EspressoMachine_Renew, records its side and
 * shelf, and holds the inCoffee flag that the machine reads to judge whether a pair is ready.
 * InMachine and OutMachine take object arrays, so callers must pass values in a fixed order. Pour
 * sound goes through GameMgr's water effect; the fill methods are empty hooks for subclasses.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ThrowObject_Espreso : ThrowObject_Liquid
{
    [SerializeField]
    protected EspressoMachine_Renew machine;

    protected int mType = -1;
    protected int pType = -1;
   
    public bool inMachine = false; //정해진 위치에 들어갔는지 판별
    private bool inCoffee = false; //에스프레소 커피가 들어갔는지 판별

    protected float fCountCoffeeML;
    protected float MAX_COUNT_ML = 50f;

    public virtual void FillCoffee(float value)
    {

    }

    public virtual void FillCoffee_GetML(float value, int ml)
    {

    }

    protected override void PlayLiquidSound()
    {
        GameMgr.GetInstance().PlayEffect_Water();
    }

    protected override void StopLiquidSound()
    {
        GameMgr.GetInstance().StopEffect_Water();
    }

    protected virtual void DynamicInMachine()
    {

    }

    protected virtual bool DynamicCondition()
    {
        return true;
    }

    public void InMachine(object[] args)
    {
        //커피 머신에 놓았을때 position, rotation 위치 조정

        Debug.Log(string.Format("cup InMachine : " + inMachine));

        if (inMachine == false)
        {
            // Expected args order: a Transform to snap to, mtype and ptype in any form whose
            // ToString parses as an int, then the machine.
            Transform transPos = (Transform)args[0];
            int mtype = int.Parse(args[1].ToString());
            int ptype = int.Parse(args[2].ToString());

            machine = (EspressoMachine_Renew)args[3];
            this.mType = mtype;
            this.pType = ptype;

            if (machine.GetEmptySeat(mtype, ptype, gameObject))
            {
                inMachine = true;

                // Grabbing is off while the hand is forced to let go and the cup is moved, then
                // switched back on.
                grabbable.enabled = false;
                DetachObject();

                gameObject.transform.position = transPos.position;
                gameObject.transform.rotation = transPos.rotation;
                grabbable.enabled = true;

                GameMgr mgr = GameMgr.GetInstance();

                HideEffect();

                ThemaMgr thema = mgr.nCurThema;
                int themaNo = mgr.nCurThemaNo;
                // Hints run only for theme numbers 1 to 3 and 5 to 7, so theme 4 skips them.
                if((themaNo >=1 && themaNo <= 3) || (themaNo >= 5 && themaNo <= 7))
                {
                    if (DynamicCondition())
                    {
                        // Readiness is always checked on pair 0 (seats 0 and 1), whichever side
                        // this cup entered.
                        if (machine.IsGetReadyInMachine(0))
                        {
                            if (GetCoffee() == false && mgr.GetCheckState(PorterFilterState.OnEspresoButton))
                            {
                                mgr.GetHintObject(ObjectInfo.ManualEspresso).OnHint();
                            }
                        }
                        else
                        {
                            thema.Hide_ArrayHint2();
                            thema.Show_ArrayHint_Renew();
                        }
                    }
                }

            }
            else
            {
                // When the seat is taken, the cup stays unseated and the stored machine and
                // indices are cleared.
                Debug.Log(string.Format("Cup InMachine not in"));
                machine = null;
                this.mType = -1;
                this.pType = -1;
            }
        }
    }

    public void OutMachine(object[] args)
    {
        if(machine != null)
        {
            // The seat freed is the one named in args, not the stored mType and pType, which are
            // reset to -1.
            int mtype = int.Parse(args[0].ToString());
            int ptype = int.Parse(args[1].ToString());
            this.mType = -1;
            this.pType = -1;

            if (inMachine == true)
            {
                inMachine = false;
            }

            machine.OutSeat(mtype, ptype);
        }
    }

    public bool GetCoffee()
    {
        return inCoffee;
    }

    public void SetCoffee(bool state)
    {
        inCoffee = state;
    }    
}
