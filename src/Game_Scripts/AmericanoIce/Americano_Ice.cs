/*
 * Hint control for the iced Americano lesson. AmericanoIce_Info numbers index the inherited
 * lstHintObj, and the array hints show cups that hold coffee and are not attached. Two queries
 * report whether any cup holds coffee, one of them counting only attached cups.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public enum AmericanoIce_Object
{
    Espreso01,
    Espreso02,
}

public enum AmericanoIce_Info
{
    Main,
    ESPRESSO_SINGLE_Once,

    TakeOut_Espreso,  // 에스프레소 원샷 꺼내기

    Fill_Handle_Left, // 에스프레소 손잡이 방향 잡기 (왼쪽)
    Fill_Handle_Right, // 에스프레소 손잡이 방향 잡기 (오른쪽)
    Fill_Left, // 에스프레소 손잡이를 기울여 원샷을 채운다. (왼쪽)
    Fill_Right, // 에스프레소 손잡이를 기울여 원샷을 채운다. (오른쪽)
    Cup_Ice = 7,
    IceMachine = 8,
    IceSpoon = 9,
    Fill_Ice_Cup = 10,
    DispenserIceTrg = 11,
    DispenserIce = 12,

}


public class Americano_Ice : Espreso
{
    public override ThrowObject_Renew GetHintObject(object obj)
    {
        // MugCupFillEffect is absent from this enum, so TakeOut_Espreso is index 2 and Cup_Ice
        // follows Fill_Right (6) at 7.
        return lstHintObj[(int)(AmericanoIce_Info)obj];
    }
    public override void Show_ArrayHint3()
    {
        for (int i = 0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if (objArrCups[i].GetCoffee() && !objArrCups[i].isAttach)
                objArrCups[i].OnHint();
        }
    }

    public override void Hide_ArrayHint3()
    {
        for (int i = 0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if (!objArrCups[i].isAttach)
                objArrCups[i].FinishEvent();
        }
    }

    /// <summary>
    /// Returns true as soon as one non-null cup is both attached and holding coffee; an empty or
    /// all-null array gives false.
    /// </summary>
    public bool CheckAttachEspreso()
    {
        for (int i = 0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if (objArrCups[i].isAttach && objArrCups[i].GetCoffee())
                return true;
        }
        return false;
    }
    /// <summary>
    /// Same scan as CheckAttachEspreso, but attachment is ignored.
    /// </summary>
    public bool CheckEspreso()
    {
        for (int i = 0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if (objArrCups[i].GetCoffee())
                return true;
        }
        return false;
    }
}
