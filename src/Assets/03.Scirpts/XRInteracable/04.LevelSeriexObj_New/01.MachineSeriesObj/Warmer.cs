/// <summary>
/// Learning-mode warmer: once learned, it calls LearningWord with 10 and hints the SteamLever.
/// </summary>
public class Warmer : ThrowObject_Learning
{
    public override void HideGuide()
    {
        base.HideGuide();
    }

    protected  override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord(10);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.SteamLever).OnHint();
    }
}
