/*
 * Drives the coffee-shop register screen. Touching menu buttons builds a list of order rows with a
 * running count and price total, and Payment shows a fading confirmation popup before clearing the
 * order. In study mode it also picks a customer order from 0 to 2, shows the matching character,
 * and on ShowHint records the buttons to press in lstStudyOrder so CheckAllClear can report
 * whether each one is done. ServerTo_RandomOrder must run before ShowAni, since it caches the
 * character's Animator.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PosManager : MonoBehaviour
{
    /// <summary>
    /// Row 0 holds Korean labels and row 1 English ones, indexed by VRConfig.nLanguage. Entries map
    /// to textGlobal by position, and entry 8 is the Americano name used in study mode.
    /// </summary>
    string[][] strGlobalText = new string[][] {
        new string[] { "순번", "메뉴", "수량", "가격", "합계",
        "현금결제", "카드결제", "에스프레소", "아메리카노",
        "아이스 아메리카노", "카푸치노", "카라멜 마끼아또", "카페모카",
        "2500", "4000", "4500", "5000", "6000", "6000", "결제가 완료되었습니다." },
        new string[] { "Order", "Menu", "Count", "Price", "Sum",
        "Cash Payment", "Card Payment", "Esspresso", "Americano",
        "Iced Americano", "Cappuccino", "Caramel Macchiato", "Cafe Mocha",
        "2.5", "4", "4.5", "5", "6", "6", "Payment has been completed." }, };

    /// <summary>
    /// Set by ShowHint: 1 for order 0, and 0 for orders 1 and 2. It stays -1 until a hint is shown.
    /// </summary>
    int orderType = -1;

    /// <summary>
    /// Current study order, 0 to 2, set by ServerTo_RandomOrder; -1 before any order.
    /// </summary>
    int nStudyOrderNum = -1;
    int nStudyOrderType = -1;

    List<ThrowObject_Button> lstStudyOrder;

    List<OrderInfo> lstOrder;
    int nSumCount;
    float nSumPrice;
    [SerializeField]
    GameObject pfbOrder;
    [SerializeField]
    Transform contentParent;
    [SerializeField]
    TextMeshPro txtSumCount;
    [SerializeField]
    TextMeshPro txtSumPrice;

    [SerializeField]
    GameObject objMan;
    [SerializeField]
    GameObject objGirl;

    Animator anim;

    [SerializeField]
    GameObject objPopup;
    [SerializeField]
    Image imagePopup;
    [SerializeField]
    TextMeshPro[] textGlobal;
    [SerializeField]
    TextMeshPro textRecipeName;
    [SerializeField]
    TextMeshPro[] textPrice;
    private void Awake()
    {
        lstOrder = new List<OrderInfo>();
        lstStudyOrder = new List<ThrowObject_Button>();
        // textGlobal must have no more entries than a language row, which has 20.
        for (int i=0;i< textGlobal.Length; i++)
        {
            textGlobal[i].text = strGlobalText[VRConfig.nLanguage][i];
        }

        if (VRConfig.gamemode == (int)Game_Mode.Study)
        {
            textRecipeName.text = strGlobalText[VRConfig.nLanguage][8];
            // Study-mode price per language row: 4000 for row 0 and 4.0 for row 1, matching the
            // scale of the price strings.
            float[] fPrice = { 4000.0f, 4.0f };
            textPrice[0].text = fPrice[VRConfig.nLanguage].ToString();
            textPrice[1].text = fPrice[VRConfig.nLanguage].ToString();
        }
    }

    public void Order(int coffeeType)
    {
        bool bIs = false;
        GameMgr.GetInstance().PlayEffect2(SoundEffect.Pos_Touch);
        for (int i = 0; i < lstOrder.Count; i++)
        {
            OrderInfo order = lstOrder[i];
            // This is an assignment, not a comparison. bIs keeps the match result, so after the
            // loop it is true only if an existing row already held this coffee type and was
            // incremented.
            if(bIs = order.GetCoffee(coffeeType))
            {
                order.AddOrder();
                CalcSum();
                break;
            }
        }

        if(!bIs)
        {
            OrderInfo order = Instantiate(pfbOrder).GetComponent<OrderInfo>();
            order.gameObject.transform.SetPositionAndRotation(Vector3.zero, Quaternion.identity);
            order.gameObject.transform.SetParent(contentParent, false);
            lstOrder.Add(order);
            // Rows are numbered from 1 in the order they are added.
            order.InitData(lstOrder.Count, coffeeType);
            CalcSum();
        }
    }

    void DrawUI()
    {
        txtSumCount.text = string.Format("{0}", nSumCount.ToString());
        // Uses thousands separators and up to two decimals: 12500 shows as "12,500" and 6.5 as
        // "6.5".
        txtSumPrice.text = string.Format("{0:#,##0.##}", nSumPrice);
    }

    void CalcSum()
    {
        nSumCount = 0;
        nSumPrice = 0;
        for(int i=0;i<lstOrder.Count; i++)
        {
            // Each row adds its count and price into both totals through ref, which is why the
            // totals are zeroed first.
            lstOrder[i].GetCount_n_Sum(ref nSumCount, ref nSumPrice);
        }

        DrawUI();
    }


    public void Payment()
    {
        StartCoroutine(ShowPopup());
    }

    IEnumerator ShowPopup()
    {
        Color color = imagePopup.material.GetColor("_Color");
        objPopup.SetActive(true);

        GameMgr.GetInstance().PlayEffect2(SoundEffect.Payment);

        do
        {
            // Alpha rises by the frame time on each frame, so starting from 0 the popup reaches
            // 214/255 (about 0.84) after roughly 0.84 seconds.
            color.a += Time.deltaTime;
            imagePopup.material.SetColor("_Color", color);
            yield return new WaitForEndOfFrame();
        } while (color.a < 214.0f/255.0f);

        yield return new WaitForSeconds(1.0f);

        // Resetting alpha to 0 makes the next payment fade in from transparent again.
        color.a = 0.0f;
        imagePopup.material.SetColor("_Color", color);

        contentParent.gameObject.SetActive(false);
        // Removing from the end keeps the remaining indices valid. CalcSum then redraws both
        // totals as 0.
        for (int i=lstOrder.Count-1;i>=0; i--)
        {
            Destroy(lstOrder[i].gameObject);
            lstOrder.RemoveAt(i);
        }
        CalcSum();
        contentParent.gameObject.SetActive(true);

        objPopup.SetActive(false);

    }

    public void ShowAni()
    {
        anim.SetBool("bOrder", true);
    }

    public void ShowHint()
    {
        // anim is null until ServerTo_RandomOrder has run.
        if (anim != null)
        {
            anim.SetBool("bOrder", false);
        }
        // Case 0 adds two hint buttons and sets orderType 1, while cases 1 and 2 add one button
        // each and set 0. Any other value, including -1, adds nothing. Buttons are appended
        // without clearing, so repeated calls add the same button again.
        switch (nStudyOrderNum)
        {
            case 0:
                {
                    ThrowObject_Button cappu = (ThrowObject_Button)GameMgr.GetInstance().GetHintObject(ObjectInfo.BtnCap);
                    ThrowObject_Button caramel = (ThrowObject_Button)GameMgr.GetInstance().GetHintObject(ObjectInfo.BtnCar);
                    AddStudyOrder(cappu);
                    AddStudyOrder(caramel);
                    cappu.OnHint();
                    caramel.OnHint();

                    orderType = 1;
                }
                break;
            case 1:
                {
                    ThrowObject_Button ameIce = (ThrowObject_Button)GameMgr.GetInstance().GetHintObject(ObjectInfo.BtnAmeIce);
                    AddStudyOrder(ameIce);
                    ameIce.OnHint();

                    orderType = 0;
                }
                break;
            case 2:
                {
                    Debug.Log("2");
                    ThrowObject_Button ame = (ThrowObject_Button)GameMgr.GetInstance().GetHintObject(ObjectInfo.BtnCafe);

                    AddStudyOrder(ame);
                    ame.OnHint();

                    orderType = 0;
                }
                break;
        }
    }

    public int GetOrderNum()
    {
        return nStudyOrderNum;
    }

    public void RandomOrder(ObjectManager objManager)
    {
        // Random.Range with int arguments excludes the upper bound, so the result is 0, 1 or 2.
        ServerTo_RandomOrder(Random.Range(0, 3));
    }

    public void ServerTo_RandomOrder(int ordernum)
    {
        nStudyOrderNum = ordernum;

        objGirl.SetActive(false);
        objMan.SetActive(false);
        ClearStudyOrder();

        // Orders 0 and 2 show objGirl and order 1 shows objMan. Any other value leaves both hidden
        // and keeps the previous Animator.
        switch (nStudyOrderNum)
        {
            case 0:
                objGirl.SetActive(true);
                anim = objGirl.GetComponent<Animator>();
                anim.SetBool("bOrder", false);
                break;
            case 1:
                objMan.SetActive(true);
                anim = objMan.GetComponent<Animator>();
                anim.SetBool("bOrder", false);
                break;
            case 2:
                objGirl.SetActive(true);
                anim = objGirl.GetComponent<Animator>();
                anim.SetBool("bOrder", false);
                break;
        }
        VRConfig.isReady = true;
    }

    public void ClearStudyOrder()
    {
        lstStudyOrder.Clear();
    }

    public void AddStudyOrder(ThrowObject_Button obj)
    {
        lstStudyOrder.Add(obj);
    }

    public bool CheckAllClear()
    {
        // Every button is checked with no early exit, and an empty list counts as cleared.
        bool bClear = true;
        for (int i=0;i< lstStudyOrder.Count; i++)
        {
            if (!lstStudyOrder[i].GetClear())
            {
                bClear = false;
            }
        }

        return bClear;
    }

    public int GetOrderType()
    {
        return orderType;
    }
}
