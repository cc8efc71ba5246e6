/*
 * Hint control for the cappuccino lesson. Cup hints come from objArrCups and machine-slot hints
 * from objArrPos, both inherited from Espreso. The fill hint remembers the first cup holding
 * coffee in nCurrentEventObj. Once that cup's event has started, it switches to the left or right
 * cappuccino fill hint, chosen from the cup's object name. SetMachine records whether each machine
 * slot is cleared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;


public enum Cappu_Object
{
    Espreso01,
    Espreso02,
}


public enum Cappuchino_Info
{
    Main,
    ESPRESSO_SINGLE_Once,

    MilkGuide, // 우유 버튼 누르는거

    Milk_Left, // 약한 버튼을 누른 상태일 때 실행
    Milk_Right, // 강한 버튼 눌러서 Hover하는거 가르키기
    GetMilk,

    Fill_CappuLeft,
    Fill_CappuRight,


    MilkFill_PullDown,
    MilkFill_Angle,
    Stop,
    SteamPitcher = 11,
    Cinnamon_Shaker = 12,
}

public class Cappuchino : Espreso  // 에스프세하와 다른거라면, 우유 Get후에는 무조건 멈처야한다.
{
    private ThrowObject_Espreso nCurrentEventObj = null;

    /// <summary>
    /// Every element must be a CappuchinoCup_Renew, or the cast throws InvalidCastException. Only
    /// the first cup whose GetMilk state is set is hinted.
    /// </summary>
    public void ShowCup()
    {
        // 반복문 돌려서 Get 밀크가 참인 경우, 오브젝트를 찾아서 이펙트 보여주기.
        for(int i = 0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if (((CappuchinoCup_Renew)objArrCups[i]).GetCheckState(Cappuchino_State.GetMilk))
            {
                objArrCups[i].OnHint();
                break;
            }
        }
    }

    public override void Show_FillHint()
    {
        // 특정 특 작은 컵은 비워지면 동적 생성된다. 그렇게되면 FindObejct는 불가능하다는 판단
        if (nCurrentEventObj == null || !nCurrentEventObj.GetEvent())  // 포인트를 잡은 상태가 아니라면
        {
            if (nCurrentEventObj != null)
                nCurrentEventObj.OnHint();
            else
            {
                for(int i = 0; i < objArrCups.Length; i++)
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
            // The side is read from the GameObject name with a case-sensitive match, so a cup
            // whose name lacks "Left" always gets the right-hand hint.
            if (nCurrentEventObj.name.Contains("Left"))
                GetHintObject(Cappuchino_Info.Fill_CappuLeft).OnHint();
            else
                GetHintObject(Cappuchino_Info.Fill_CappuRight).OnHint();
        }
    }
    
    /// <summary>
    /// With no remembered cup, nothing is hidden. Otherwise both the cup's event and the matching
    /// side hint end, using the same name test as Show_FillHint.
    /// </summary>
    public override void Hide_FillHint()
    {
        if (nCurrentEventObj != null)
        {
            nCurrentEventObj.FinishEvent();
            if (nCurrentEventObj.name.Contains("Left"))
                GetHintObject(Cappuchino_Info.Fill_CappuLeft).FinishEvent();
            else
                GetHintObject(Cappuchino_Info.Fill_CappuRight).FinishEvent();
        }
    }

    /// <summary>
    /// Shows the effect on every cup still outside the machine, whatever its clear or attach state.
    /// </summary>
    public override void Show_ArrayHint_Renew()
    {
        for(int i=0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if(!objArrCups[i].inMachine)
                objArrCups[i].ShowEffect();
        }
    }

    public override void Show_ArrayHint()
    {
        for(int i=0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;

            if (!objArrCups[i].GetClear() && !objArrCups[i].isAttach && !objArrCups[i].inMachine)
                objArrCups[i].OnHint();
        }
    }

    /// <summary>
    /// Uses the same three-way filter as Show_ArrayHint, so it reaches the cups that call hinted,
    /// provided their state has not changed since.
    /// </summary>
    public override void Hide_ArrayHint()
    {
        for (int i=0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;

            if (!objArrCups[i].GetClear() && !objArrCups[i].isAttach && !objArrCups[i].inMachine)
                objArrCups[i].HideEffect();
        }
    }

    public override void Show_ArrayHint2()
    {
        for(int i=0; i < objArrPos.Length; i++)
        {
            if (objArrPos[i] == null)
                continue;

            if (!objArrPos[i].GetClear())
                objArrPos[i].OnHint();
        }
    }

    /// <summary>
    /// Ends every slot's event, including cleared slots that Show_ArrayHint2 skipped.
    /// </summary>
    public override void Hide_ArrayHint2()
    {
        for(int i=0; i < objArrPos.Length; i++)
        {
            if (objArrPos[i] == null)
                continue;
            objArrPos[i].FinishEvent();
        }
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
    /// Hides effects rather than finishing events, and does so on every unattached cup, not only
    /// those holding coffee.
    /// </summary>
    public override void Hide_ArrayHint3()
    {
        for (int i = 0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if (!objArrCups[i].isAttach)
                objArrCups[i].HideEffect();
        }
    }

    /// <summary>
    /// Unlike Hide_ArrayHint3, this also includes attached cups.
    /// </summary>
    public void HideAll()
    {
        for (int i = 0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            objArrCups[i].FinishEvent();
        }
    }

    /// <summary>
    /// A true state ends the slot's own hint; false ends the shared ManualEspresso hint from
    /// GameMgr instead. Either way the slot's clear flag is set afterwards, and index must lie
    /// inside objArrPos.
    /// </summary>
    public void SetMachine(int index, bool state)
    {
        if (state)
            objArrPos[index].FinishEvent();
        else
            GameMgr.GetInstance().GetHintObject(ObjectInfo.ManualEspresso).FinishEvent();

        objArrPos[index].SetClear(state);
    }
}
