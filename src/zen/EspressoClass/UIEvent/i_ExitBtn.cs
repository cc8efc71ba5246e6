/*
 * An exit button on the pause panel. In Silsip mode during the Learning theme it uses the base
 * learning behaviour. Otherwise it disables its own collider, hides the pause panel by alpha,
 * shows the exit confirmation and enables the answer colliders in col_ans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class i_ExitBtn : ThrowObject_Learning
{
    Renderer subRender;

    [SerializeField]
    Material m_hover;

   

    [SerializeField]
    GameObject HoverEffect;

    [SerializeField]
    CanvasGroup ExitPop;

    [SerializeField]
    CanvasGroup PausePop;


    [SerializeField]
    Collider col;

    [SerializeField]
    Collider[] col_ans;

    protected override void DynamicInfo()
    {
        // Replaces the base DynamicInfo without calling it. The collider found here overwrites any
        // value set in the Inspector.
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
        if (VRConfig.gamemode == (int)Game_Mode.Silsip && GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            base.AttachEffect();

        }
        else
        {
            // The collider stays off until other code enables it again, so the button cannot be
            // pressed again while the confirmation is shown.
            col.enabled = false;

            PausePop.alpha = 0.0f;
            ExitPop.alpha = 1.0f;
            for (int i = 0; i < col_ans.Length; i++)
            {
                col_ans[i].enabled = true;
            }
        }


        
    }

    /// <summary>
    /// Waits 0.5 s, deactivates the pause panel object, and then activates the exit popup at full
    /// alpha.
    /// </summary>
    IEnumerator d_close()
    {
        yield return new WaitForSeconds(0.5f);
        PausePop.gameObject.SetActive(false);
        ExitPop.alpha = 1.0f;
        ExitPop.gameObject.SetActive(true);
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
