/*
 * A popup with one or two buttons. SetPopup sets the text and chains the caller's actions with
 * HideUI, which clears the text and the actions and then destroys the popup object. The first
 * button always invokes actButtonOne, and the second button, if there is one, invokes
 * actButtonTwo.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMiniPopup : MonoBehaviour
{
    [SerializeField]
    protected TextMeshProUGUI txtSubject;
    
    [SerializeField]
    private Button[] arrButton;

    private Action actButtonOne;
    private Action actButtonTwo;

    protected void HideUI()
    {
        gameObject.SetActive(false);
        txtSubject.text = string.Empty;
        actButtonOne = null;
        actButtonTwo = null;
        Destroy(gameObject);
    }

    void Awake()
    {

    }

    public virtual void SetPopup(string text, Action actButtonOne, Action actButtonTwo = null)
    {
        txtSubject.text = text;
        if (actButtonOne != null)
        {
            this.actButtonOne += actButtonOne;
            this.actButtonOne += HideUI;
        }
        if (actButtonTwo != null)
        {
            this.actButtonTwo += actButtonTwo;
        }
        // The second action always gets HideUI, so the second button closes the popup even with no
        // caller action. The first action gets HideUI only when the caller passes one.
        this.actButtonTwo += HideUI;

        arrButton[0].onClick.AddListener(() => this.actButtonOne());        
        if (arrButton.Length == 2) {
            arrButton[1].onClick.AddListener(() => this.actButtonTwo());
        }        
    }    
}
