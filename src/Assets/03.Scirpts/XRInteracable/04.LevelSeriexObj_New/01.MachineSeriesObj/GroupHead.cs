/*
 * Learning-mode group head with a second "Sub" renderer. When learned, it calls LearningWord with
 * 16 and hints the porter filter. Hover and release swap that renderer's material together with
 * the base one.
 */
using UnityEngine;

public class GroupHead : ThrowObject_Learning {

    private Renderer subRender;
    /// <summary>
    /// Needs a child named "Sub" holding a Renderer, or later hover calls fail.
    /// </summary>
    protected override void DynamicInfo()
    {
        subRender = transform.Find("Sub").GetComponent<Renderer>();
    }

    public override void HideGuide()
    {
        base.HideGuide();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().LearningWord(16);
        GameMgr.GetInstance().nCurThema.GetHintObject(Learning_Info.PorterFilter).OnHint();
    }

    protected override void SubHover()
    {
        subRender.material = hoverMaterial;
    }
    protected override void SubRelease()
    {
        subRender.material = baseMaterial;
    }
}
