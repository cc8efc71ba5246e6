/*
 * Drives a fill-image progress bar with a text label in two styles. In percent mode, each
 * SetData() call adds one step and the parent object blinks on reaching 100. In millilitre mode
 * the fill is set from a fraction and the label from a value. Enabling the component resets
 * everything through InitData, and GetML reads the number back from the label.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UtilProgress : MonoBehaviour
{
    [SerializeField]
    private Image imgFill;

    [SerializeField]
    private Image imgFill2;

    [SerializeField]
    private Text txtFill;    // 퍼센트 값 출력 텍스트

    [SerializeField]
    private GameObject objParent;

    /// <summary>
    /// Holds the current percent in step mode, or the last millilitre value written by
    /// SetData(float, int); 0 means empty.
    /// </summary>
    private int defaultValue = 0;   // 퍼센트 초기값

    private bool isFill = false;

    private void OnEnable()
    {
        InitData();
    }

    public int GetML()
    {
        // Parsing relies on the label having been written as a number followed by ml.
        if (defaultValue != 0)
        {
            return int.Parse(txtFill.text.Replace("ml", ""));
        }

        return 0;
    }

    public void InitData()
    {
        isFill = false;

        defaultValue = 0;
        imgFill.fillAmount = defaultValue * 0.01f;

        // Restores the clockwise filling that SetInvData switches off.
        imgFill.fillClockwise = true;

        imgFill2.fillAmount = defaultValue * 0.01f;
        txtFill.text = string.Empty;
    }

    public void SetData(int value) // 0<= value <=100
    {
        imgFill.fillAmount = value * 0.01f; // 채움 단계 설정
        txtFill.text = $"{value}%";      // 텍스트도 표시
    }

    public void SetData(float value, int data)
    {
        defaultValue = data;
        imgFill.fillAmount = value;
        txtFill.text = $"{data}ml";

    }

    public void SetInvData(float value, int data)
    {
        if (imgFill.fillClockwise)
        {
            imgFill.fillClockwise = false;
        }
        // The two images split the bar; e.g. value 0.3 leaves the main image at 0.7 and the second
        // at 0.3.
        imgFill.fillAmount = 1 - value;
        imgFill2.fillAmount = value;
        txtFill.text = $"{data}ml";

    }

    public void SetData()
    {
        // The first call only moves the value from 0 to 1 without touching image or text, so the
        // second call shows 2% and the hundredth shows 100% and starts the blink.
        if (defaultValue == 0)
        {
            defaultValue += 1;
        }
        else
        {
            imgFill.fillAmount = (++defaultValue) * 0.01f; // 채움 단계 설정
            txtFill.text = $"{defaultValue}%";      // 텍스트도 표시
        }

        // isFill lets the blink start only once per reset; InitData clears it when the blink ends.
        if (defaultValue >= 100 && !isFill)
        {
            isFill = true;
            StartCoroutine(PointEffect());
        }
    }

    private void ShowObject()
    {
        bool state = objParent.activeSelf;
        objParent.SetActive(!state);
    }
    private IEnumerator PointEffect()
    {
        // Three toggles 0.5 real seconds apart, then a reset and a fourth toggle, so the parent
        // ends in the state it started in.
        int tmpCnt = 3;
        while (tmpCnt-- > 0)
        {
            ShowObject();
            yield return new WaitForSecondsRealtime(0.5f);
        }

        InitData();

        ShowObject();
    }
}
