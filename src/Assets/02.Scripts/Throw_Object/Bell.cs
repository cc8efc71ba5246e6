/*
 * A bell that, when touched, plays a bell sound, spawns a short-lived particle and triggers
 * delivery: to the exam tray in Exam mode, or to the Game_Player in Game mode. isProcessing acts
 * as a cooldown; it is set on touch and cleared enterTime seconds later by DelayEnterProcess.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bell : ThrowObject_Renew
{
    [SerializeField]
    private GameObject objParticle;
    [SerializeField]
    private Transform tranChild;
    [SerializeField]
    private Game_Player gamePlayer;
    [SerializeField]
    private ExamTray tray = null;
    private bool isTouch = false;
    private bool isProcessing = false;
    public float enterTime = 1.0f;

    /// <summary>
    /// Resets the flags because deactivating the object stops DelayEnterProcess, which would
    /// otherwise leave isProcessing stuck true.
    /// </summary>
    private void OnDisable()
    {
        isTouch = false;
        isProcessing = false;
    }

    private IEnumerator DelayEnterProcess()
    {
        yield return new WaitForSeconds(enterTime);
        isProcessing = false;
    }

    protected override void DynamicInfo()
    {
        baseRender = transform.Find("Base").GetComponent<Renderer>();
        baseMaterial = baseRender.material;
    }

    public override void AttachEffect()
    {
        if (false == isTouch)
        {
            // Touches during the cooldown are dropped, so one press delivers once.
            if (isProcessing)
                return;
            isProcessing = true;
            if (VRConfig.gamemode == (int)Game_Mode.Exam)
            {
                GameMgr.GetInstance().PlayEffect(SoundEffect.Bell);
                Destroy(Instantiate(objParticle, tranChild), 0.5f);
                tray.Delivery();
            }
            else if (VRConfig.gamemode == (int)Game_Mode.Game)
            {
                GameMgr.GetInstance().PlayEffect(SoundEffect.Bell);
                Destroy(Instantiate(objParticle, tranChild), 0.5f);
                gamePlayer.Delivery();
            }
            // The cooldown starts in any mode, even when neither branch ran.
            StartCoroutine(DelayEnterProcess());
        }
    }
}
