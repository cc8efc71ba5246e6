using UnityEngine;

//학습용만 사용하는 컵
public class ThrowObject_Learning : ThrowObject_Renew
{

    //object에 마우스를 가져다 댔을때 addEvent_PointerEnter를 통해 받아옴
    public override void OnHint()
    {
        bActiveEvent = true;
        SetEffect(true);
        ShowGuide();

    }

    public override void HideGuide()
    {
        // Ending the event first hides the hint effect. The base then hides the guide, counts a
        // success and schedules AfterLerning.
        FinishEvent();
        base.HideGuide();
    }

    //object를 잡아졌을때 Raycast에 의해서 체크
    public override void AttachEffect()
    {
        Learning_Guide();
    }
}
