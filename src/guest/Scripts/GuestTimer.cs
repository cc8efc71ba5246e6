/*
 * Shows a countdown as a fill bar and a whole-number seconds label. Start gives the bar its own
 * material copy; enabling resets the fill to full, and disabling also clears the label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class GuestTimer : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    [SerializeField]
    private Image imgFill;



    void Start()
    {
        imgFill.material = Instantiate(imgFill.material);
    }

    public void SetText(float value, float limitTime)
    {
        // Values of 1 or less show "1", so 0.4 seconds left reads 1. Larger values are rounded, so
        // 45.6 shows 46.
        if (limitTime > 1.0f)
        {
            text.text = Mathf.Round(limitTime).ToString();
        }
        else
        {
            text.text = "1";
        }
        imgFill.fillAmount = value;
    }

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        imgFill.fillAmount = 1f;
    }


    void OnDisable()
    {
        imgFill.fillAmount = 1f;
        text.text = "";
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    
}
