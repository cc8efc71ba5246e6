/*
 * Shows the promotion popup: fills the before and after grade images, activates the marker for the
 * new grade and writes the message with the grade name and number.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//테마오픈 팝업 UI

public class RankingPopup : MonoBehaviour
{
    #region Serialize Field

    [SerializeField] private GameObject[] objGrade;
    [SerializeField] private TextMeshPro txtText;
    [SerializeField] Material[] matGrade;
    [SerializeField] Image[] imgGrade;
    [SerializeField] GameObject objGrpImg;

    #endregion




    private string strGrade = "{0}으로 승급되어 {1}테마가 오픈되었습니다.";
    private string strGrade2 = "{0}로 승급되어 {1}테마가 오픈되었습니다.";

    private Vector3 level1_pos = new Vector3(0, 0, -0.85f);

    private void Init()
    {
        for (int i = 0; i < objGrade.Length; ++i)
        {
            objGrade[i].SetActive(false);
        }
    }

    /// <summary>
    /// Indexed by grade 0 to 3, so after must be in that range, as must the indexes into matGrade
    /// and objGrade.
    /// </summary>
    string[] sGradeName = { "교육생", "2급 바리스타", "1급 바리스타", "커피왕" };

    public void ShowPopup(int before,int after)
    {
        //  [ 공통 ]
        string strTarget = string.Empty;

        imgGrade[0].material = matGrade[before];
        imgGrade[1].material = matGrade[after];

        Init();
        // Grade 3 uses strGrade and every other grade strGrade2; the templates differ only in the
        // particle after the name, and both branches reset objGrpImg to the origin.
        if (after == 3)
        {
            strTarget = strGrade;
            objGrade[after].SetActive(true);
            objGrpImg.transform.localPosition = Vector3.zero;
        }
        else
        {
            strTarget = strGrade2;
            objGrade[after].SetActive(true);
            objGrpImg.transform.localPosition = Vector3.zero;
        }

        txtText.text = string.Format(strTarget, sGradeName[after], after);

        gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        txtText.text = string.Empty;

        if (objGrpImg != null)
        {
            objGrpImg.transform.localPosition = Vector3.zero;
        }
    }
}
