/*
 * Turns each child button's label into keypad input. Init hooks every Button that has a
 * TextMeshProUGUI child to OnClick with that label, and OnClick passes the string to the callback
 * stored by SetInput.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class KeyPad : MonoBehaviour
{
    public Button[] arrButton;

    private Action<string> callback;

    public void Init()
    {
        arrButton = gameObject.transform.GetComponentsInChildren<Button>();
        if (arrButton != null)
        {
            foreach (Button btn in arrButton)
            {
                TextMeshProUGUI txtValue = btn.GetComponentInChildren<TextMeshProUGUI>();
                // The lambda captures the label component and reads its text when clicked, not
                // when hooked up. Buttons without a label get no listener.
                if (txtValue != null) 
                    btn.onClick.AddListener(() => OnClick(txtValue.text));
            }
        }
    }

    public void OnClick(string value)
    {
        if(callback != null)  callback(value);
    }
    public void SetInput(Action<string> callback)
    {
        this.callback = callback;
    }
}
