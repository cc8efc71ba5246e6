using UnityEngine;
using UnityEngine.SceneManagement;

public enum CaramelM_Object
{
    Espreso01,
    Espreso02,
}

public enum CaramelM_Info
{
    Main,
    ESPRESSO_SINGLE_Once,

    MugCupFillEffect,  // 머그컵에 희미한 Hint효과

    TakeOut_Espreso,  // 에스프레소 원샷 꺼내기

    Fill_Handle_Left, // 에스프레소 손잡이 방향 잡기 (왼쪽)
    Fill_Handle_Right, // 에스프레소 손잡이 방향 잡기 (오른쪽)
    Fill_Left, // 에스프레소 손잡이를 기울여 원샷을 채운다. (왼쪽)
    Fill_Right, // 에스프레소 손잡이를 기울여 원샷을 채운다. (오른쪽)
    Fill_MugCup = 8,

}


public class CaramelM : Espreso
{
    private ThrowObject_Espreso nCurrentEventObj = null;

    public override ThrowObject_Renew GetHintObject(object obj)
    {
        // The enum value is the list index. For example, Fill_MugCup is entry 8.
        return lstHintObj[(int)(CaramelM_Info)obj];
    }
    public override void Show_FillHint()
    {
        Debug.Log("Show_FillHint Call");
        // 특정 특 작은 컵은 비워지면 동적 생성된다. 그렇게되면 FindObejct는 불가능하다는 판단
        if (nCurrentEventObj == null || !nCurrentEventObj.GetEvent())  // 포인트를 잡은 상태가 아니라면
        {
            if (nCurrentEventObj != null)
                nCurrentEventObj.OnHint();
            else
            {
                // The first non-null cup that has coffee is cached and reused on later calls.
                for (int i = 0; i < objArrCups.Length; i++)
                {
                    if (objArrCups[i] == null)
                        continue;

                    if (objArrCups[i].GetCoffee())
                    {
                        nCurrentEventObj = objArrCups[i];
                        nCurrentEventObj.OnHint();
                        break;
                    }
                }
            }
        }
        else   // 아이템을 잡았을 경우,
        {
            // While the cached cup is held, the hint moves to the mug.
            GetHintObject(CaramelM_Info.MugCupFillEffect).OnHint();
        }
    }

    public override void Hide_FillHint()
    {
        if (nCurrentEventObj != null)
            nCurrentEventObj.FinishEvent();
        // The mug effect is ended even when no cup has been cached yet.
        GetHintObject(CaramelM_Info.MugCupFillEffect).FinishEvent();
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

    /// <summary>
    /// Attached cups are left alone so a held cup keeps its hint state.
    /// </summary>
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
}
