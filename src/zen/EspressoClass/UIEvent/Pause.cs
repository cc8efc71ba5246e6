/*
 * Button handlers for the pause popup. They return to the main menu, swap the pause popup for the
 * exit confirmation, then either quit or swap back.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Pause : MonoBehaviour
{
    [SerializeField]
    GameObject pop_pause;

    [SerializeField]
    GameObject pop_close;

    public void Btn_ReturnMenu()
    {
        GameMgr.GetInstance().MainMenu();
    }

    public void Btn_ExitApp()
    {
        pop_pause.SetActive(false);
        pop_close.SetActive(true);        
    }

    public void ExitApp_Yes()
    {
       
        Application.Quit();
    }

    public void ExitApp_No()
    {
        pop_close.SetActive(false);
        pop_pause.SetActive(true);
    }

}
