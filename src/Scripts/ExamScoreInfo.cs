/*
 * Scores the exam. OnDrawScore reads completion checks from two porter filters, the espresso cups
 * and the cappuccino cups into two ScoreInfo records, one per drink. It writes each record's item
 * points and subtotal into that drink's row of labels, then shows the raw total and a percentage.
 * It returns true when the rounded percentage reaches 70, and Start must have created the records
 * first.
 */
using TMPro;
using UnityEngine;

public class ExamScoreInfo : MonoBehaviour
{
    ScoreInfo[] score;
    [SerializeField]
    EspresoCup_Renew[] espresso;
    [SerializeField]
    CappuchinoCup_Renew[] cappuccino;
    [SerializeField]
    PorterFilter_Renew[] porterfilter;

    [SerializeField]
    Pitcher pitcher;

    [SerializeField]
    TextMeshPro[] texEspresso;
    [SerializeField]
    TextMeshPro[] texCappuccino;
    [SerializeField]
    TextMeshPro[] texSum;

    [SerializeField]
    TextMeshPro txtNickname;

    // Start is called before the first frame update
    void Start()
    {
        // score[1] must be a Cap_ScoreInfo, because OnDrawScore casts it to reach nCinamon and
        // relies on its longer SetDraw.
        score = new ScoreInfo[2];
        score[0] = new ScoreInfo();
        score[1] = new Cap_ScoreInfo();
    }

    public void Init()
    {
        for (int i = 0; i < texEspresso.Length; i++)
        {
            texEspresso[i].text = string.Empty;
        }

        for (int i = 0; i < texCappuccino.Length; i++)
        {
            texCappuccino[i].text = string.Empty;
        }

        for (int i = 0; i < texSum.Length; i++)
        {
            texSum[i].text = string.Empty;
        }
    }

    public bool OnDrawScore()
    {
        Init();

        txtNickname.text = VRConfig.nickname;

        int nSum = 0;

        for (int i = 0; i < porterfilter.Length; i++)
        {
            // Filter i sets flags on score[i], so porterfilter may hold at most two entries.
            if (porterfilter[i].GetCheckState(PorterFilterState.GetCoffee))
            {
                score[i].bGrinderCnt = true;
            }

            if (porterfilter[i].GetCheckState(PorterFilterState.CompleteTemping))
            {
                score[i].bTemping = true;
            }
        }

        // Each filter's nPerfectGetCoffee[0] counts toward espresso and [1] toward cappuccino, so
        // at least two filters are needed here.
        score[0].nPerfectCoffee = porterfilter[0].nPerfectGetCoffee[0] + porterfilter[1].nPerfectGetCoffee[0];
        score[1].nPerfectCoffee = porterfilter[0].nPerfectGetCoffee[1] + porterfilter[1].nPerfectGetCoffee[1];

        for (int i = 0; i < espresso.Length; i++)
        {
            // An espresso cup scores for coffee only when the filters produced at least one
            // perfect shot for espresso. The cappuccino cups below need two.
            if (espresso[i].GetCheckState(EspressoState.GetCoffee) && score[0].nPerfectCoffee >= 1)
            {
                score[0].nGetCoffee++;
            }

            if (espresso[i].GetCheckState(EspressoState.Delivery))
            {
                score[0].nDeliveryCnt++;
            }
        }

        for (int i = 0; i < cappuccino.Length; i++)
        {
            if (cappuccino[i].GetCheckState(Cappuchino_State.GetCoffee) && score[1].nPerfectCoffee >= 2)
            {
                score[1].nGetCoffee++;
            }

            if (cappuccino[i].GetCheckState(Cappuchino_State.Delivery))
            {
                score[1].nDeliveryCnt++;
            }

            if (cappuccino[i].GetCheckState(Cappuchino_State.GetCinamon))
            {
                (score[1] as Cap_ScoreInfo).nCinamon++;
            }

            // A cup with milk earns both a milk point and a steamed-milk point.
            if (cappuccino[i].GetCheckState(Cappuchino_State.GetMilk))
            {
                score[1].nMilkCnt++;
                score[1].nSteamMilkCnt++;
            }
        }

        nSum += score[0].SetDraw(texEspresso);
        nSum += score[1].SetDraw(texCappuccino);

        texSum[0].text = nSum.ToString();

        // 3.125 is 100/32, so a raw total of 32 maps to 100. E.g. 22 gives 68.75, rounded to 69, a
        // fail; 23 gives 71.875, rounded to 72, a pass.
        int nRound = Mathf.RoundToInt(nSum * 3.125f);
        texSum[1].text = nRound.ToString();
        if (nRound < 70) return false;
        return true;
    }
}

/// <summary>
/// Point record for one drink. Grinder and bTemping are worth 2 or 0 each, and the coffee and
/// delivery counts add one point per cup.
/// </summary>
public class ScoreInfo : MonoBehaviour
{
    public bool bGrinderCnt;
    public bool bTemping;
    public int nPerfectCoffee;
    public int nGetCoffee;
    public int nDeliveryCnt;

    public int nMilkCnt;
    public int nSteamMilkCnt;

    /// <summary>
    /// Writes four item values into tex[0..3] and their sum into tex[4], so tex needs five labels.
    /// E.g. both flags set, 2 coffees and 2 deliveries give 2, 2, 2, 2 and a total of 8.
    /// </summary>
    public virtual int SetDraw(TextMeshPro[] tex)
    {
        int nSum = 0;
        int nCurCnt = 0;
        int nIndex = 0;
        if (bGrinderCnt)
        {
            nCurCnt = 2;
        }
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = 0;
        if (bTemping)
        {
            nCurCnt = 2;
        }
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = nGetCoffee;
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = nDeliveryCnt;
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        tex[nIndex].text = nSum.ToString();
        return nSum;
    }
}

public class Cap_ScoreInfo : ScoreInfo
{
    public bool bPitcherInMilk;
    public bool bSteaming;
    public int nCinamon;

    /// <summary>
    /// Writes grinder, bTemping, coffee, milk, steamed milk, nCinamon and delivery into tex[0..6]
    /// and the sum into tex[7], so tex needs eight labels.
    /// </summary>
    public override int SetDraw(TextMeshPro[] tex)
    {
        int nSum = 0;
        int nCurCnt = 0;
        int nIndex = 0;
        if (bGrinderCnt)
        {
            nCurCnt = 2;
        }
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = 0;
        if (bTemping)
        {
            nCurCnt = 2;
        }
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = nGetCoffee;
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = 0;
        nCurCnt = nMilkCnt;
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = 0;
        nCurCnt = nSteamMilkCnt;
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = nCinamon;
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        nCurCnt = nDeliveryCnt;
        nSum += nCurCnt;
        tex[nIndex++].text = nCurCnt.ToString();

        tex[nIndex].text = nSum.ToString();
        return nSum;
    }
}
