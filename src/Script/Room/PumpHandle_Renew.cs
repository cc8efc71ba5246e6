/*
 * A syrup pump that plays its animation when triggered. If SetInCup has stored a cup, the pump
 * sends Pump_Syrup to it: 1 for a pump whose name contains Choco, 2 for Caramel. In Silsip mode
 * only the theme's syrup pumps, Choco for Mocha and Caramel for Latte_Macchiato, and any other
 * pump calls DiffSyrup. In other modes both syrups pump. SetInCup also swaps the current theme's
 * hints between the trigger effect and the pump hint.
 */
using UnityEngine;
using System;

public class PumpHandle_Renew : ThrowObject_Animation
{
    GameObject inCup;
    protected override void DynamicInfo()
    {
        base.DynamicInfo();
    }

    public override void AttachEffect()
    {
        // Starts the animation only when it is idle, so repeated triggers do not restart it.
        if (!ani.isPlaying)
        {
            ani.Play();
        }

        if (GetInCup() != null)
        {
            // In Silsip mode, themes other than Mocha and Latte_Macchiato send no syrup.
            if (VRConfig.gamemode == (int)Game_Mode.Silsip)
            {
                if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaNumber.Mocha)
                {
                    if (name.Contains("Choco"))
                    {
                        GetInCup().SendMessage("Pump_Syrup", 1, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        GameMgr.GetInstance().DiffSyrup();
                    }
                }
                else if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaNumber.Latte_Macchiato)
                {
                    if (name.Contains("Caramel"))
                    {
                        GetInCup().SendMessage("Pump_Syrup", 2, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        GameMgr.GetInstance().DiffSyrup();
                    }
                }
            }
            else
            {
                if (name.Contains("Choco"))
                {
                    GetInCup().SendMessage("Pump_Syrup", 1, SendMessageOptions.DontRequireReceiver);
                }
                else if(name.Contains("Caramel"))
                {
                    GetInCup().SendMessage("Pump_Syrup", 2, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public void SetInCup(GameObject obj)
    {
        // Stores the cup, or null. A cup hides the trigger effect and starts the pump hint. Null
        // shows the trigger effect again and finishes the pump hint.
        inCup = obj;

        int nThemaNo = GameMgr.GetInstance().nCurThemaNo;

        // Other themes only store the cup.
        switch (nThemaNo)
        {
            case (int)ThemaNumber.Latte_Macchiato:
                if(obj != null)
                {
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Caramel_Trigger).HideEffect();
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Caramel).OnHint();
                }
                else
                {
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Caramel_Trigger).ShowEffect();
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Caramel).FinishEvent();
                }
                    break;
            case (int)ThemaNumber.Mocha:
                if (obj != null)
                {
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Choco_Trigger).HideEffect();
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Choco).OnHint();
                }
                else
                {
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Choco_Trigger).ShowEffect();
                    GameMgr.GetInstance().GetHintObject(ObjectInfo.Pump_Choco).FinishEvent();
                }
                break;            
        }
    }

    public GameObject GetInCup()
    {
        return inCup;
    }
}
