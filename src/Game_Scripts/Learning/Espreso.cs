/*
 * Base hint manager for the espresso lessons, derived from ThemaMgr. It is fed by three inspector
 * lists: lstHintObj holds step hints indexed by Espreso_Info numbers, objArrCups holds the
 * espresso cups, and objArrPos holds the machine slots. The array hints show or clear cups or
 * slots according to their clear, attach and in-machine flags. SetMachine marks a slot as cleared.
 */
using System.Collections.Generic;
using UnityEngine;


public enum Espreso_Info
{
    Main,
    ESPRESSO_SINGLE_Once, // 시작할 때 에스프레소 샷 2개를 놓아주기

    MilkGuide, // 카푸치노 에스프레소 우유 Hint

    TakeOut_Espreso,  // 에스프레소 원샷 꺼내기

    Fill_Handle_Left, // 에스프레소 손잡이 방향 잡기 (왼쪽)
    Fill_Handle_Right, // 에스프레소 손잡이 방향 잡기 (오른쪽)
    Fill_Left, // 에스프레소 손잡이를 기울여 원샷을 채운다. (왼쪽)
    Fill_Right, // 에스프레소 손잡이를 기울여 원샷을 채운다. (오른쪽)

    Fill_CappuLeft, // 카푸치노 에스프레소 샷 잡기 (왼쪽)
    Fill_CappuRight, // 카푸치노 에스프레소 샷 잡기 (오른쪽)

}


public class Espreso : ThemaMgr
{
    /// <summary>
    /// The list order must follow the Info enum of whichever subclass reads it, because the enum
    /// number is the index.
    /// </summary>
    [SerializeField]
    protected List<ThrowObject_Renew> lstHintObj;

    [SerializeField]
    protected ThrowObject_Espreso[] objArrCups = null;
    
    [SerializeField]
    protected ThrowObject_Renew[] objArrPos = null;

    /// <summary>
    /// In this enum Fill_CappuLeft is 8 and Fill_CappuRight is 9; a number outside the list's range
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public override ThrowObject_Renew GetHintObject(object obj)
    {
        return lstHintObj[(int)(Espreso_Info)obj];
    }

    public override void Show_ArrayHint_Renew()
    {
        Debug.Log("ShowArrayHint_Renew Call");
        for(int i=0; i<objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if (!objArrCups[i].inMachine)
                objArrCups[i].ShowEffect();
        }
    }

    public override void Show_ArrayHint()
    {
        for (int i = 0; i < objArrCups.Length; i++)
        {
            // A cup is skipped when it is missing, already cleared, held, or seated in the
            // machine; every other cup is hinted.
            if (objArrCups[i] == null || objArrCups[i].GetClear() || objArrCups[i].isAttach || objArrCups[i].inMachine)
            {
                Debug.Log("Call Show Continue");
                continue;
            }
            
            Debug.Log("AA");
            objArrCups[i].OnHint();
        }
    }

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
        for (int i = 0; i < objArrPos.Length; i++)
        {
            if (objArrPos[i] == null)
                continue;
            
            if (!objArrPos[i].GetClear())           
                objArrPos[i].OnHint();
        }
    }

    public override void Hide_ArrayHint2()
    {
        for(int i=0; i < objArrPos.Length; i++)
        {
            if (objArrPos[i] == null)
                continue;
            objArrPos[i].FinishEvent();
        }
    }

    /// <summary>
    /// Ends the event on every non-null cup, regardless of its flags.
    /// </summary>
    public override void Finish_ArrayHint()
    {
        for (int i = 0; i < objArrCups.Length; i++)
        {
            if (objArrCups[i] == null)
                continue;
            objArrCups[i].FinishEvent();
        }
    }

    // 머신 쪽 클리어 되어있는지 안되있는지 체크하는 Bool값 바꾸는 함수
    public void SetMachine(int index, bool state)
    {
        // A true state ends this slot's hint; false ends GameMgr's ManualEspresso hint instead.
        // The clear flag is written afterwards, so a later Show_ArrayHint2 skips any slot set to
        // true.
        if (state)
            objArrPos[index].FinishEvent();
        else
            GameMgr.GetInstance().GetHintObject(ObjectInfo.ManualEspresso).FinishEvent();

        objArrPos[index].SetClear(state);
    }
}
