/*
 * A close button built on ThrowObject_Learning. Touching it hides the pause UI through GameMgr,
 * and bTouch blocks repeat touches for 0.1 s. Hovering toggles HoverEffect, and AfterLerning calls
 * Result.
 */
using UnityEngine;

public class i_CloseBtn : ThrowObject_Learning
{
    
    
    Renderer subRender;

    [SerializeField]
    Material m_hover;

    [SerializeField]
    GameObject HoverEffect;

    [SerializeField]
    Collider col;
    [SerializeField]
    Collider[] col_ans;

    float fDelay = 0.1f;
    bool bTouch;

    private void OnEnable()
    {
        // Clears the repeat lock each time the button is enabled again.
        bTouch = false;
    }

    protected override void DynamicInfo()
    {
        // Replaces the base DynamicInfo without calling it, and only caches the collider.
        col = GetComponent<Collider>();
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
        if (!bTouch)
        {
            bTouch = true;
                   
            Invoke("DelayCall", fDelay);
            GameMgr.GetInstance().HidePause();
        }        
    }

    void DelayCall()
    {
        bTouch = false;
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
