/// <summary>
/// Learning-mode button: once learned, it calls LearningWord with 18 and hints the PowerSwitch
/// object.
/// </summary>
public class HotWaterBtn : ThrowObject_Learning
{

    public override void HideGuide()
    {
        base.HideGuide();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord(18);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.PowerSwitch).OnHint();
    }
}
