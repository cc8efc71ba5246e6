/*
 * A return-to-menu button. Outside the Learning theme in Silsip mode, a touch sets
 * GameMgr.isResult, hides the pause UI and opens the main menu. In that theme the base learning
 * behaviour runs, and AfterLerning calls Result.
 */
using UnityEngine;

public class i_returnMenu : ThrowObject_Learning
{
    Renderer subRender;

    [SerializeField]
    Material m_hover;

    [SerializeField]
    GameObject HoverEffect;
  

    /// <summary>
    /// An empty override, so the base DynamicInfo is never run for this button.
    /// </summary>
    protected override void DynamicInfo()
    {
    }

    public override void HideGuide()
    {
        base.HideGuide();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().Result();
    }
   
    public override void AttachEffect()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Silsip && GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            base.AttachEffect();

        }
        else
        {
            // isResult is set before HidePause and MainMenu run, so both already see it as true.
            GameMgr.GetInstance().isResult = true;
            GameMgr.GetInstance().HidePause();
            GameMgr.GetInstance().MainMenu();
        }
    }

    protected override void SubHover()
    {
        HoverEffect.SetActive(true);
    }

    protected override void SubRelease()
    {
        HoverEffect.SetActive(false);
    }
}
