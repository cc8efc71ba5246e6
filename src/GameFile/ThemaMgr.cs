/*
 * Supplies hint and success hooks for theme managers and the touch buttons of a POS screen.
 * ThemaMgr's hint methods do nothing unless overridden, except ShowHint, which shows fstObj's
 * hint; its success flag only goes from false to true. Button_Pos fires onClick once per touch
 * window and counts down nOrderCount per press. When the count runs out it marks itself clear and,
 * if PosManager reports all clear, hints the cash or card button for the order's pay type.
 * Button_Pos_Payment ends the event and shows the result on any press.
 */
using UnityEngine;
using UnityEngine.Events;

public class ThemaMgr : MonoBehaviour
{
    /// <summary>
    /// No method here resets it, so once SetSuccess runs it stays true.
    /// </summary>
    bool isSuccess = false;
    #region ThrowObject_Renew
    [SerializeField] protected ThrowObject_Renew fstObj = null;
    public ThrowObject_Renew[] objTEvent;
    #endregion
    public virtual void ShowHint()
    {
        fstObj.OnHint();
    }
    public virtual void All_HintClear()
    {
        //추상
    }

    /// <summary>
    /// Returns null unless overridden, so callers must allow for null.
    /// </summary>
    public virtual ThrowObject_Renew GetHintObject()
    {
        //추상
        return null;
    }

    public virtual ThrowObject_Renew GetHintObject(System.Object obj)
    {
        //추상
        return null;
    }

    public virtual void Show_ArrayHint_Renew()
    {
        //추상
    }

    public virtual void Show_FillHint()
    {
        //추상
    }

    public virtual void Hide_FillHint()
    {
        //추상
    }

    /// <summary>
    /// Defaults to true when a subclass does not override it.
    /// </summary>
    public virtual bool Get_ActiveHint()
    {
        //추상
        return true;
    }

    public virtual void Show_ArrayHint()
    {
        //추상
    }
    public virtual void Hide_ArrayHint()
    {
        //추상
    }

    public virtual void Show_ArrayHint2()
    {
        //추상
    }
    public virtual void Hide_ArrayHint2()
    {
        //추상
    }

    public virtual void Show_ArrayHint3()
    {
        //추상
    }
    public virtual void Hide_ArrayHint3()
    {
        //추상
    }

    public virtual void Finish_ArrayHint()
    {
        //추상
    }

    public bool GetSuccess() { return isSuccess; }

    public void SetSuccess()
    {
        isSuccess = true;
    }

}

public class Button_Pos : ThrowObject_Button
{
    public int nOrderCount = -1;
    public UnityEvent onClick;
    public float fTouchDelay = 1f;

    bool isTouch = false;

    protected GameObject objHover; //Hover효과
    protected PosManager posmanager;

    public override bool ShowingObject()
    {
        return true;
    }

    protected override void DynamicInfo()
    {
        // Needs a child named exactly HoverEffect; if Find returns null, reading gameObject
        // throws.
        objHover = gameObject.transform.Find("HoverEffect").gameObject;
        objHover.SetActive(false);

        // PosManager is looked up one level above tranParent, whereas Button_Pos_Payment looks on
        // tranParent itself.
        posmanager = tranParent.parent.GetComponent<PosManager>();
    }
    public override void OnHover()
    {
        if (objHover != null) objHover.SetActive(true);
    }
    public override void OnRelease()
    {
        if (objHover != null) objHover.SetActive(false);
    }

    public override void AttachEffect()
    {

        // In the POS theme a press counts only while bActiveEvent is set and otherwise fails;
        // other themes skip that check.
        if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.THEMA_POS)
        {
            if (bActiveEvent)
            {
                if (!isTouch)
                {
                    // isTouch blocks repeat presses until InitTouch, run by name after fTouchDelay
                    // seconds, clears it.
                    isTouch = true;
                    onClick.Invoke();
                    Invoke("InitTouch", fTouchDelay);
                    DynamicEffect(); //버튼당 카운트
                }
            }
            else
            {
                Fail();
                return;
            }
        }
        else
        {
            if (!isTouch)
            {
                isTouch = true;
                onClick.Invoke();
                Invoke("InitTouch", fTouchDelay);
                DynamicEffect(); //버튼당 카운트
            }
        }
    }

    public override void DynamicEffect()
    {
        // With nOrderCount 3, presses leave 2, then 1, and the third finds 1 - 1 <= 0 and clears;
        // the default -1 clears on the first press.
        if (nOrderCount - 1 <= 0)
        {
            nOrderCount = -1;
            SetClear(true);
            FinishEvent();
            
            ShowSuccess();

            if (CheckAllClear())
            {
                
                // Pay types other than cash and card get no hint.
                switch (posmanager.GetOrderType()) {
                    case (int)PAYTYPE.CASH:
                        GameMgr.GetInstance().GetHintObject(ObjectInfo.Btn_Money).OnHint();
                        break;
                    case (int)PAYTYPE.CARD:
                        GameMgr.GetInstance().GetHintObject(ObjectInfo.Btn_Card).OnHint();
                        break;
                }
                
            }

        }
        else {
            nOrderCount--;
        }
    }

    public void InitTouch()
    {
        isTouch = false;
    }

    public bool CheckAllClear()
    {
        return posmanager.CheckAllClear();
    }

}

public class Button_Pos_Payment : Button_Pos
{
    protected override void DynamicInfo()
    {
        objHover = gameObject.transform.Find("HoverEffect").gameObject;

        posmanager = tranParent.GetComponent<PosManager>();
    }

    /// <summary>
    /// Skips the countdown: each press ends the event and shows the game result.
    /// </summary>
    public override void DynamicEffect()
    {
        FinishEvent();
        GameMgr.GetInstance().Result();
    }
}
