/*
 * Fills one row of a ranking table, either from a pipe-separated string or from a RankData record.
 * Start gives the row's own Image a private copy of the layout material.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RankingInfo : MonoBehaviour
{

    [SerializeField]
    private TextMeshPro[] txtRankInfo;

    [SerializeField]
    private Image imgRank;

    [SerializeField]
    private Material[] matGrade;
    [SerializeField]
    private Material matLayout;
    /// <summary>
    /// The values index txtRankInfo: Order 0, Nickname 1, Score 2 and Regtime 3. Grade starts the
    /// count at -1 so that Order lands on 0.
    /// </summary>
    private enum RankDataInfo
    {
        Grade = -1,
        Order,
        Nickname,
        Score,
        Regtime
    }

    private void Start()
    {
        GetComponent<Image>().material = Instantiate(matLayout);
    }

    public void OnDrawText(string text)
    {
        string[] strdata = text.Split('|');

        // Exactly four fields are required, for example "1|name|900|time". Any other count leaves
        // the row unchanged.
        if (strdata.Length != 4) return;

        for(int i = 0; i < txtRankInfo.Length; i++)
        {
            txtRankInfo[i].text = strdata[i];
        }
    }



    public void OnDrawObject(RankData rankdata)
    {
        // A non-empty regtime marks a real entry. Otherwise every label is cleared and the grade
        // image is hidden, leaving a blank row.
        if(rankdata.regtime != string.Empty)
        {
            txtRankInfo[(int)RankDataInfo.Order].text = rankdata.order.ToString();
            txtRankInfo[(int)RankDataInfo.Nickname].text = rankdata.nickname;
            txtRankInfo[(int)RankDataInfo.Score].text = rankdata.score.ToString();
            txtRankInfo[(int)RankDataInfo.Regtime].text = rankdata.regtime;

            // The grade material index comes from VRConfig.GetGrade given the score, and each call
            // creates a new material instance.
            imgRank.material = Instantiate(matGrade[VRConfig.GetGrade(VRConfig.grade, rankdata.score)]);
            imgRank.gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < txtRankInfo.Length; i++)
            {
                txtRankInfo[i].text = string.Empty;
            }
            imgRank.gameObject.SetActive(false);
        }
    }
}
