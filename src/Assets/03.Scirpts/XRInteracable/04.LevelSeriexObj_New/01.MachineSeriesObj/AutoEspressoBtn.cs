/// <summary>
/// Learning-mode button: once learned, it calls LearningWord with 12 and hints the ManualEspresso
/// object next.
/// </summary>
public class AutoEspressoBtn : ThrowObject_Learning
{
    public override void HideGuide()
    {
        base.HideGuide();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord(12);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.ManualEspresso).OnHint();
    }

}
