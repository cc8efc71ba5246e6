/*
 * The "no" answer of the exit confirmation. Outside the Learning theme in Silsip mode, a touch
 * hides the exit popup and shows the pause popup by alpha, then disables the answer colliders.
 * After 0.3 s it re-enables col_exitbtn. bTouch blocks repeat touches for 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class i_no : ThrowObject_Learning
{
    [SerializeField]
    GameObject HoverEffect;

    [SerializeField]
    CanvasGroup ExitPop;

    [SerializeField]
    CanvasGroup PausePop;

    [SerializeField]
    Collider col_exitbtn;

    [SerializeField]
    Collider[] col_ans;
    float fDelay = 0.1f;
    bool bTouch;

    public override void AttachEffect()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Silsip && GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            base.AttachEffect();

        }
        else
        {
            if (!bTouch)
            {
                bTouch = true;

                Invoke("DelayCall", fDelay);

                ExitPop.alpha = 0.0f;
                PausePop.alpha = 1.0f;
                StartCoroutine(d_close());

    

                for (int i = 0; i < col_ans.Length; i++)
                {
                    col_ans[i].enabled = false;
                }
            }
        }        
    }

    IEnumerator d_close()
    {
        yield return new WaitForSeconds(0.3f);
        // If the object is deactivated within the 0.3 s wait, Unity stops the coroutine and
        // col_exitbtn stays disabled.
        col_exitbtn.enabled = true;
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
