/*
 * Controls entry to the menu scene through a license check. Start waits until SaveData reports it
 * is initialized, then InitData reads the stored trial start date and the license flag. A licensed
 * user moves on to sSceneName after one second. Otherwise the trial day count is shown or the
 * start button is disabled, and the keypad feeds digits into the serial fields. ConfirmLicense
 * joins those fields into a dash-separated key and posts it as a form. SendPost reads the JSON
 * result code and saves the license flag when the key is accepted, while the SystemButton action
 * quits the application whenever this component is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Lorvetix;
using TMPro;
using UnityEngine.InputSystem;

public class LicenseMgr : MonoBehaviour
{
    public TextMeshProUGUI textPopupMsg;

    public GameObject uiLicense;
    public GameObject uiLoading;
    public GameObject uiPopup;

    public KeyPad keypad;
    public GameObject objNoLicense;
    public GameObject objLicensed;
    public Button btnStart;
    public TextMeshProUGUI textLicense;
    
    public bool bLicense;

    public string sSceneName;
    public TextMeshProUGUI[] arrTextSerial;
    /// <summary>
    /// Counts the digits typed so far across all serial fields, from 0 to nMaxCntSerial. Each field
    /// takes four digits, so the field index is count/4, and 16 digits span fields 0 to 3.
    /// </summary>
    private int nCntInputSerial = 0;
    private int nMaxCntSerial = 16;

    private Dictionary<string, string> request = new Dictionary<string, string>();
    private string url;
    

    private float timeout = 10f;

    private string msgLicenseFree = "라이선스 정보(무료체험 {0}/7일)";
    private string msgLicensePaid = "라이선스 정보(정식 라이센스)";

    void Start()
    {        
        StartCoroutine(CheckLogic());
    }    

    /// <summary>
    /// Holds the running scene-load coroutine. Once it is set, LoadMenu ignores further calls, so
    /// the fade and the scene load start only once.
    /// </summary>
    IEnumerator LoadScene;

    public InputActionAsset inputActionAsset;
    private InputAction pauseKey;

    /// <summary>
    /// Subscribes here and unsubscribes in OnDisable, so the quit handler is attached only while
    /// this component is enabled.
    /// </summary>
    private void OnEnable()
    {
        InputActionMap norMap = inputActionAsset.FindActionMap("System Popup");
        pauseKey = norMap.FindAction("SystemButton");
        pauseKey.Enable();
        pauseKey.performed += OnEscPerformed;
    }

    private void OnDisable()
    {
        pauseKey.Disable();
        pauseKey.performed -= OnEscPerformed;
    }

    public void OnEscPerformed(InputAction.CallbackContext context)
    {
        Debug.Log("Out");
        Application.Quit();
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Keypad callback. "DEL" removes the last digit, and any other value is appended to the
    /// current field until nMaxCntSerial digits have been entered.
    /// </summary>
    public void InputSerial(string value)
    {
        int arrindex = -1;
        if (value.Equals("DEL"))
        {
            if (nCntInputSerial == 0)
            {
                return;
            }
            // The last digit sits in field (count-1)/4. For example, count 8 gives 8/4=2, and
            // because 8%4==0 the index steps back to 1, so the fourth digit of the second field is
            // removed.
            arrindex = nCntInputSerial / 4;
            if (nCntInputSerial % 4 == 0)
            {
                arrindex -= 1;
            }                
            string txt = arrTextSerial[arrindex].text;
            if (txt.Length == 0)
            {
                return;
            }
            txt = txt.Substring(0, txt.Length - 1);
            nCntInputSerial --;
            arrTextSerial[arrindex].text = txt;
            return;
        }

        if (nCntInputSerial == nMaxCntSerial)
        {
            return;
        }

        // For example, count 5 gives 5/4=1, so the sixth digit goes into the second field.
        arrindex = nCntInputSerial / 4;        
        // int.Parse throws on any label that is not an integer, so only digit labels and "DEL" may
        // reach this method.
        int intval = int.Parse(value);
        string txtValue = arrTextSerial[arrindex].text;
        txtValue += value;
        nCntInputSerial ++;
        arrTextSerial[arrindex].text = txtValue;
    }

    void InitData()
    {
        // A missing key returns an empty string, which DateTime.Parse below rejects with an
        // exception. The stored value must be a date that DateTime.Parse accepts.
        string strDT = PlayerPrefs.GetString("LCDate");
        Debug.Log("countDT : " + strDT);
        DateTime nowDate = DateTime.Now;
        DateTime countDate = DateTime.Parse(strDT);

        TimeSpan ts = nowDate - countDate;
        Debug.Log("now : " + DateTime.Now.ToString("yyyyMMdd"));
        Debug.Log("diff : " + ts.Days);
        // Gives the days left in the seven-day trial. A start date two full days ago gives ts.Days
        // 2 and nDiffday 5.
        int nDiffday = 7 - ts.Days;


        bLicense = Lorvetix.SaveData.GetOption(Setting.License);
        if (!bLicense)
        {
            // Only 1 to 7 remaining days show the trial text through the {0} placeholder. A result
            // of 0 or less, or above 7 for a future start date, disables the start button, but the
            // keypad is still set up so a key can be entered.
            if (nDiffday <= 7 && nDiffday > 0)
            {
                textLicense.text = string.Format(msgLicenseFree, nDiffday);
            }
            else
            {
                btnStart.interactable = false;
            }

            keypad.Init();
            keypad.SetInput(InputSerial);
        }
        else
        {
            textLicense.text = msgLicensePaid;
            // Invoke calls the private LoadMenu by name after one second.
            Invoke("LoadMenu", 1f);
        }
    }

    public void BtnStart()
    {
        LoadMenu();
    }

    IEnumerator CheckLogic()
    {
        // InitData reads SaveData options, so it must not run until SaveData.Instance.bInit
        // becomes true.
        yield return new WaitUntil(()=> SaveData.Instance.bInit == true);
        InitData();
    }

    IEnumerator LoadSceneMenu()
    {
        // Waits one fixed update, then fades the screen out. sSceneName loads from the fade's
        // completion callback.
        yield return new WaitForFixedUpdate();
        OVRScreenFadeCustom.instance.FadeOut(() =>
        {
            SceneManager.LoadScene(sSceneName);
        });
        
    }

    void LoadMenu()
    {
        if (LoadScene != null)
            return;

        LoadScene = LoadSceneMenu();
        StartCoroutine(LoadScene);
    }

    public void ShowLicense()
    {
        if (bLicense)
        {
            objLicensed.SetActive(true);
        }
        else
        {
            objNoLicense.SetActive(true);
            keypad.gameObject.SetActive(true);

        }
        uiLicense.SetActive(true);
    }

    public void CloseLicense()
    {
        objLicensed.SetActive(false);

        // The keypad is hidden only when the unlicensed panel was open, which mirrors how
        // ShowLicense activated it.
        if(objNoLicense.activeSelf)
        {
            keypad.gameObject.SetActive(false);
            objNoLicense.SetActive(false);
        }

        uiLicense.SetActive(false);
    }

    public void ConfirmLicense()
    {
        url = "https://license.example/license2_regist_launcher.php";

        WWWForm form = new WWWForm();
        form.AddField("mac", "");
        string serialnum = GetSerialNumber();
        form.AddField("license_num", serialnum);

        // The loading panel stays visible until SendPost hides it in the branch that handles the
        // reply.
        uiLoading.SetActive(true);
        StartCoroutine(SendPost(url, form));
    }

    public void SetPopup(bool state, string msg = "")
    {
        textPopupMsg.text = msg;
        uiPopup.SetActive(state);
    }

    public void ClosePopup()
    {
        SetPopup(false, "");
    }

    /// <summary>
    /// Joins the field texts with dashes, adding a dash before each field after the first non-empty
    /// text. Fields "1234","5678","9012","3456" give "1234-5678-9012-3456".
    /// </summary>
    public string GetSerialNumber()
    {
        StringBuilder builder = new StringBuilder();
        foreach(TextMeshProUGUI tmp in arrTextSerial)
        {
            if(builder.Length != 0) builder.Append("-");
            builder.Append(tmp.text);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Sends the form's encoded bytes as a raw body with a URL-encoded content type. The 10-second
    /// timeout comes from the timeout field.
    /// </summary>
    IEnumerator SendPost(string url, WWWForm postdata)
    {
        Dictionary<string, System.Object> m = new Dictionary<string, System.Object>();

        using (UnityWebRequest request = new UnityWebRequest(url, "POST"))
        {
            request.timeout = (int)timeout;            
            request.uploadHandler = new UploadHandlerRaw(postdata.data);
            request.downloadHandler = new DownloadHandlerBuffer();
            request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");

            string msg = string.Empty;
            
            yield return request.SendWebRequest();

            // Connection errors and HTTP errors hide the loading panel and show the same message.
            if (request.result == UnityWebRequest.Result.ConnectionError)
            {
                msg = "서버에 연결할 수 없습니다.\n네트워크 상태를 확인해 주세요.";
                Debug.LogError("Network error: " + request.error);
                uiLoading.SetActive(false);
                SetPopup(true, msg);
            }
            else if (request.result == UnityWebRequest.Result.ProtocolError)
            {
                msg = "서버에 연결할 수 없습니다.\n네트워크 상태를 확인해 주세요.";
                Debug.LogError("HTTP error: " + request.error);
                uiLoading.SetActive(false);
                SetPopup(true, msg);
            }
            else
            {
                uiLoading.SetActive(false);
                // The reply must be a JSON object with a "result" entry, because indexing the
                // dictionary throws when the key is absent. The value is compared with the strings
                // "0", "1" and "2".
                m = MiniJSON.Json.Deserialize(request.downloadHandler.text) as Dictionary<string, System.Object>;

                // Result "0" accepts the key: it updates the text, persists the license flag
                // through SaveData and closes the license panel. "1" and "2" only choose a popup
                // message, and any other value shows the popup with an empty message.
                if (m["result"].Equals("0"))
                {
                    msg = "인증이 완료되었습니다";
                    textLicense.text = msgLicensePaid;
                    bLicense = true;
                    SaveData.SaveOption(Lorvetix.Setting.License, bLicense);
                    CloseLicense();
                }
                else if (m["result"].Equals("1"))
                {
                    msg = "유효하지 않은 라이선스 키입니다.";
                }
                else if (m["result"].Equals("2"))
                {
                    msg = "이미 사용 된 라이선스 키입니다.";
                }

                SetPopup(true, msg);
            }
        }
    }
}
