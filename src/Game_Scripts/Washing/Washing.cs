using System.Collections.Generic;
using UnityEngine;

public enum Washing_Cups
{
    Cup01,
    Cup02,
    Cup03,

    ToppingCup, // 종종 나오는 작은 컵
}

public enum Washing_Dish
{
    Dish01,
    Dish02,
}

public enum Washing_Object
{

}

public enum Washing_Info
{
    Main,
    StudyMag,
    DisinfectingSingle,

    SingleDirty, // 메인 컵 Dirty 상태
    SingleDirty2, // Cup02 Dirty 상태
    SingleDirty3, // Topping Cup Dirty 상태

    DisinfectingMulti,
    DisinfectingMulti2,

    MultiDirty,
    MultiDirty2,


    BubbleMainCup, // 메인 컵 다이렉트로 부딪힘
    BubbleToppingCup, // Cup02, Cup03부딪힘
    BubbleSingleDish, // 메인 컵 부딪혔을 때, Dirty 뜨는거
    BubbleMultiDish, // 메인 컵 부딪혔을 때, Dirty 뜨는거

    DrainingCup, // 깨끗한 컵 물로 씻기
    DrainingDish,  // 깨끗한 접시 물로 씻기

    ReCheckCup, // 재확인 체크용 상호작용 가능 Dirty Cup
    ReCheckCup02, // 재확인 체크용 상호작용 가능 Dirty Cup
    ReCheckDish, // 재확인 체크용 상호작용 가능 Dirty Dish

    BarNoticeText, // 상단 바 공지 텍스트
    Hangju = 20,
    DetPumpTrg = 21,
    DetPump = 22,
    SinkHandleTrg = 23,
    DrainingBoard = 24,
}

/// <summary>
/// Dish-washing theme. Cups and dishes are removed from their lists as they are cleaned.
/// </summary>
public class Washing : ThemaMgr
{
    [SerializeField]
    private List<ThrowObject_Renew> lstHintObj;

    [SerializeField]
    private List<ThrowObject_Renew> lstMultiObj;

    [SerializeField]
    private List<DirtyObject> objArrCups;
    [SerializeField]
    private List<DirtyObject> objArrDishs;

    // 현재 이벤트가 시작된 클릭했을 때 포인터가 잡은 Object 이벤트 (지정해서 쓰는게 아니라 그때그때 잡힌 오브젝트로 반환
    private DirtyObject nCurrentEventObj = null;

    private int nPickIndex = -1; // 뽑은 Index, Destroy_RandomPick 함수를 호출할 때 쓰는 Index
    private int nPickType; // 뽑은 Type 결정 (0->Cups, 1->Dishs)
    private bool isFirstStudy = true; // 처음 씻기 튜토리얼
    private bool isFirstClean = false;  // 처음 씻기를 한 뒤 참이 됨
    private bool isFirstBubble = false; // Bubbled는 한번만 시도 가능하니까
    private bool isFirstDraining = false; // 한 번만 사용 가능
    private bool isAttach_DirtyObj = false; // 집은 상태인지 체크하는 비트

    public override void All_HintClear()
    {
        for (int i = 0; i < lstHintObj.Count; i++)
            lstHintObj[i].FinishEvent();
    }

    /// <summary>
    /// The parameterless overload always returns null, so callers must check the result.
    /// </summary>
    public override ThrowObject_Renew GetHintObject()
    {
        return null;
    }

    public override ThrowObject_Renew GetHintObject(object obj)
    {
        return lstHintObj[(int)(Washing_Info)obj];
    }

    // 남은 Dirty Cup & Dish 중에 하나를 골라 Hint 보여주기
    public void Show_RandomPick_Hint()
    {
        // A target stays cached until Destroy_RandomPick clears it, so repeated calls hint the
        // same object.
        if (nCurrentEventObj != null)  // 이미 할당이 되어 있다면
        {
            nCurrentEventObj.OnHint();
            return;
        }

        // In the first tutorial the pick is always cup 0. This needs objArrCups to be non-empty
        // and its first entry to be non-null.
        if (isFirstStudy)
        {
            nPickIndex = 0;
            nPickType = 0;
            nCurrentEventObj = objArrCups[nPickIndex];
            nCurrentEventObj.OnHint();

            return;
        }

        // 0 -> Cup, 1 -> Dish / Cup Or Dish가 비워져 있다면,
        if (objArrCups.Count == 0)
            nPickType = 1;
        else
            nPickType = 0;

        if(nPickType == 0)
        {
            for(int i=0; i < objArrCups.Count; i++)
            {
                if (objArrCups[i] == null)
                    continue;
                else
                {
                    nPickIndex = i;
                    break;
                }
            }
            // With both lists empty, nothing is hinted and nCurrentEventObj stays null.
            if(objArrCups.Count != 0)
            {
                nCurrentEventObj = objArrCups[nPickIndex];
                nCurrentEventObj.OnHint();
            }
        }
        else
        {
            for (int i = 0; i < objArrDishs.Count; i++)
            {
                if (objArrDishs[i] == null)
                    continue;
                else
                {
                    nPickIndex = i;
                    break;
                }
            }
            if (objArrDishs.Count != 0)
            {
                nCurrentEventObj = objArrDishs[nPickIndex];
                nCurrentEventObj.OnHint();
            }
        }
    }

    public void Hide_RandomPick_Hint()
    {
        if (nCurrentEventObj != null)
            nCurrentEventObj.FinishEvent();
    }

    // 상호작용(DirtyOut)이 끝난 뒤 호출되는 함수
    public bool Destroy_RandomPick()
    {
        // RemoveAt shifts later entries down. For example, cups [A,B,C] with pick 0 become [B,C],
        // so the next pick is B at index 0.
        if (nPickType == 0 && objArrCups.Count != 0)
        {
            objArrCups.RemoveAt(nPickIndex);
        }
        else if (objArrDishs.Count != 0)
        {
            objArrDishs.RemoveAt(nPickIndex);
        }
        // The pick is cleared so the next Show_RandomPick_Hint chooses a new target.
        nCurrentEventObj = null;
        nPickType = -1;

        // Always returns true.
        return true;
    }

    public override void Show_ArrayHint()
    {
    }

    // 끝났을 때,
    //   안 끝났을 때도 이미 소거했으면 On / Off함
    public override void Hide_ArrayHint()
    {
        // Finishes hints only on entries that are not cleared and not held, in both lists.
        for (int i=0; i < objArrCups.Count; i++)
        {
            if (objArrCups[i] == null)
                continue;
            if (!objArrCups[i].GetClear() && !objArrCups[i].isAttach && !objArrCups[i].isAttach)
                objArrCups[i].FinishEvent();
        }
        for(int i = 0; i < objArrDishs.Count; i++)
        {
            if (objArrDishs[i] == null)
                continue;
            if (!objArrDishs[i].GetClear() && !objArrDishs[i].isAttach && !objArrDishs[i].isAttach)
                objArrDishs[i].FinishEvent();
        }
    }

    public void SetFirstClean()
    {
        isFirstClean = true;
    }

    public void SetFirstBubble()
    {
        // Set-only: nothing in this class resets the flag to false.
        if(!isFirstBubble)
            isFirstBubble = true;
    }

    public void SetFirstDraining()
    {
        isFirstDraining = true;
        // Ends first-study mode, so later picks are no longer forced to cup 0.
        isFirstStudy = false;
    }

    public bool GetFirstClean()
    {
         return isFirstClean;
    }

    public void SetAttachObj(bool state)
    {
        isAttach_DirtyObj = state;
    }
}
