/*
 * Runs the exam's two delivery rounds and its result screens. Tray triggers fill lstEspShotCup and
 * lstEspCup for round 0 and lstCup for round 1. Delivery starts a round only when its cups are
 * complete and bDelivery shows no round running. Each round hides the tray, parents every cup onto
 * the man's and woman's anchors, shows the delivered set and advances nCurrentDeliveryStep. It
 * then resets the porter filters and shows the next tray, or after the last round sets GameMgr's
 * isQuitExam. Result scores through ExamScoreInfo and shows a pass or fail panel.
 */
using Oculus.Interaction;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExamTray : MonoBehaviour
{
    public List<GameObject> lstCup;
    public List<GameObject> lstEspCup;
    public List<GameObject> lstEspShotCup;

    /// <summary>
    /// 0 for the espresso round, 1 for the four-cup round, and 2 once both are done. It indexes
    /// objTray, objDelivery and objDeliveryEffect.
    /// </summary>
    int nCurrentDeliveryStep = 0;

    [SerializeField]
    Transform[] tranMan;
    [SerializeField]
    Transform[] tranWoman;

    [SerializeField]
    GameObject objTrayEffect;
    [SerializeField]
    GameObject[] objDeliveryEffect;
    [SerializeField]
    GameObject[] objTray;
    [SerializeField]
    GameObject[] objDelivery;
    [SerializeField]
    GameObject objScoreTable;
    [SerializeField]
    GameObject objCertificate;
    [SerializeField]
    List<GameObject> lstTempCup;

    [SerializeField]
    ExamScoreInfo scoreUI;
    [SerializeField]
    PorterFilter_Renew[] porterfilter;
    [SerializeField]
    GameObject[] objExam;
    public void SetNextCup()
    {
        // Assigns the list reference, not a copy, so clearing lstCup at the end of DeliveryCoffee
        // also empties lstTempCup. This path skips the count check and the bDelivery guard.
        lstCup = lstTempCup;
        StartCoroutine(DeliveryCoffee());
    }

    /// <summary>
    /// True while a Delivery-started round runs, so repeated Delivery calls cannot start a second
    /// one. Each coroutine sets it back to false when done.
    /// </summary>
    bool bDelivery = false;

    public void Delivery()
    {
        if (nCurrentDeliveryStep == 0)
        {
            if (lstEspCup.Count == 2 && lstEspShotCup.Count == 2 && bDelivery == false)
            {
                bDelivery = true;
                StartCoroutine(DeliveryCoffee_Esp());
            }
        }
        else if (nCurrentDeliveryStep == 1)
        {
            if (lstCup.Count == 4 && bDelivery == false)
            {
                bDelivery = true;
                StartCoroutine(DeliveryCoffee());
            }
        }
    }

    public void DeliveryEsp()
    {
        // Starts the espresso round without the cup-count check or the bDelivery guard.
        StartCoroutine(DeliveryCoffee_Esp());
    }

    IEnumerator DeliveryCoffee_Esp()
    {
        // After both rounds there is nothing left to deliver, so the flag is released and the
        // coroutine ends.
        if (nCurrentDeliveryStep == 2)
        {
            bDelivery = false;
            yield break;
        }

        yield return new WaitForSeconds(0.25f);

        GameMgr.GetInstance().PlayEffect(30);
        objTrayEffect.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        objTray[nCurrentDeliveryStep].SetActive(false);
        objTrayEffect.SetActive(false);

        for (int i = 0; i < lstEspShotCup.Count; i++)
        {
            GameObject esp = lstEspShotCup[i];
            if (i == 0)
            {
                // The first shot cup goes to the man and any others to the woman. The espresso
                // cups below follow the same split on anchor 1.
                esp.transform.SetParent(tranMan[0], false);
            }
            else
            {
                esp.transform.SetParent(tranWoman[0], false);
            }
            // SetParent with worldPositionStays false keeps the old local values, so zeroing them
            // puts the cup exactly on the anchor.
            esp.transform.localPosition = Vector3.zero;
            esp.transform.localRotation = Quaternion.identity;
        }
        lstEspShotCup.Clear();

        for (int i = 0; i < lstEspCup.Count; i++)
        {
            GameObject esp = lstEspCup[i];
            if (i == 0)
            {
                esp.transform.SetParent(tranMan[1], false);
            }
            else
            {
                esp.transform.SetParent(tranWoman[1], false);
            }
            esp.transform.localPosition = Vector3.zero;
            esp.transform.localRotation = Quaternion.identity;
        }
        lstEspCup.Clear();


        yield return new WaitForSeconds(2.0f);

        GameMgr.GetInstance().PlayEffect(30);
        objDeliveryEffect[nCurrentDeliveryStep].SetActive(true);

        yield return new WaitForSeconds(0.5f);

        objDelivery[nCurrentDeliveryStep].SetActive(true);
        // Post-increment: the current step's effect is hidden, and then the step advances to the
        // next round.
        objDeliveryEffect[nCurrentDeliveryStep++].SetActive(false);

        yield return new WaitForSeconds(1.0f);

        if (nCurrentDeliveryStep == 2)
        {
            GameMgr.GetInstance().isQuitExam = true;
            bDelivery = false;
        }
        else
        {
            for(int i = 0; i < porterfilter.Length; i++)
            {
                // The filters are reset for the new step before the next tray appears.
                porterfilter[i].InitEmptyCoffee(nCurrentDeliveryStep);
            }

            objTray[nCurrentDeliveryStep].SetActive(true);

            bDelivery = false;
        }
    }

    IEnumerator DeliveryCoffee()
    {
        if (nCurrentDeliveryStep == 2)
        {
            bDelivery = false;
            yield break;
        }
        yield return new WaitForSeconds(0.25f);

        GameMgr.GetInstance().PlayEffect(30);
        objTrayEffect.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        objTray[nCurrentDeliveryStep].SetActive(false);
        objTrayEffect.SetActive(false);

        for (int i = 0; i < lstCup.Count; i++)
        {
            // Slot index is step*2 + i. In step 1, cups 0 and 1 go to tranMan[2] and [3], and cups
            // 2 and 3 go to tranWoman[2] and [3]. In step 0 they use entries 0 and 1.
            int nIndex = nCurrentDeliveryStep* 2 + i;
            GameObject cup = lstCup[i];
            if (i<2)
            {
                cup.transform.SetParent(tranMan[nIndex], false);
            }
            else
            {
                cup.transform.SetParent(tranWoman[nIndex-2], false);
            }
            cup.transform.localPosition = Vector3.zero;
            cup.transform.localRotation = Quaternion.identity;
        }
        lstCup.Clear();

        yield return new WaitForSeconds(2.0f);

        GameMgr.GetInstance().PlayEffect(30);
        objDeliveryEffect[nCurrentDeliveryStep].SetActive(true);

        yield return new WaitForSeconds(0.5f);

        objDelivery[nCurrentDeliveryStep].SetActive(true);
        objDeliveryEffect[nCurrentDeliveryStep++].SetActive(false);

        yield return new WaitForSeconds(1.0f);

        if (nCurrentDeliveryStep == 2)
        {
            GameMgr.GetInstance().isQuitExam = true;
            bDelivery = false;
        }
        else
        {
            for(int i=0;i< porterfilter.Length; i++)
            {
                porterfilter[i].InitEmptyCoffee(nCurrentDeliveryStep);
            }
            objTray[nCurrentDeliveryStep].SetActive(true);

            bDelivery = false;
        }
    }

    public void ClosePopup()
    {
        objScoreTable.SetActive(false);
        objCertificate.SetActive(false);

        GameMgr.GetInstance().MainMenu();
    }

    public void Result()
    {
        GameMgr.GetInstance().isQuitExam = true;
        for(int i=0;i< objExam.Length; i++)
        {
            objExam[i].SetActive(false);
        }

        // objExam[1] is shown on a pass and objExam[0] on a fail, so objExam needs at least two
        // entries.
        if (scoreUI.OnDrawScore())
        {
            objExam[1].SetActive(true);
        }
        else
        {
            objExam[0].SetActive(true);
        }
        objScoreTable.SetActive(true);
    }

    public void ShowCertificate()
    {
        objScoreTable.SetActive(false);
        objCertificate.SetActive(true);
    }

    public bool bActiveUI()
    {
        // True while the score table or the certificate is visible.
        return objScoreTable.activeSelf || objCertificate.activeSelf;
    }
}
