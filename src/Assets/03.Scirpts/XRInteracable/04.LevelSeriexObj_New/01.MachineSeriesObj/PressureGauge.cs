/// <summary>
/// Learning-mode gauge: once learned, it calls LearningWord with 15 and hints the GroupHead object.
/// </summary>
public class PressureGauge : ThrowObject_Learning
{
 

    public override void HideGuide()
    {
        base.HideGuide();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord(15);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.GroupHead).OnHint();
    }

}
