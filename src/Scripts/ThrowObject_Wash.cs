/*
 * Prop with a BubbleEffect child that ShowBubble and HideBubble switch on and off; GetBubble,
 * ShowBubble and HideBubble all need that child to exist.
 */
using UnityEngine;

public class ThrowObject_Wash : ThrowObject_Renew
{
    private GameObject objBubbleEffect;

    public virtual void DynamicShowBubble()
    {

    }

    public virtual void DynamicHideBubble()
    {

    }

    protected override void DynamicInfo()
    {
        InitWash();
    }

    //cup에 들어갈때 버블 체크
    protected void InitWash()
    {
        Transform txEffect = transform.Find("BubbleEffect");
        if (txEffect != null)
        {
            objBubbleEffect = txEffect.gameObject;
        }
    }

    public bool GetBubble()
    {
        return objBubbleEffect.activeSelf;
    }

    public bool GetAttach()
    {
        return isAttach;
    }

    public void ShowBubble()
    {
        // The particle pulse plays only when the bubbles go from hidden to shown.
        if (!objBubbleEffect.activeSelf)
        {
            ShowParticle();
        }

        DynamicShowBubble();

        objBubbleEffect.SetActive(true);
    }

    public void HideBubble()
    {
        // Success counts only when visible bubbles are cleared, so hiding twice counts once.
        if (objBubbleEffect.activeSelf)
        {
            ShowSuccess();
        }

        DynamicHideBubble();

        objBubbleEffect.SetActive(false);
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }
}
