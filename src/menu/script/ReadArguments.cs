/*
 * Acts as a launch gate. Start joins all command-line arguments and loads build-index scene 1 only
 * if the text contains Start_Unity, otherwise it logs an error. Escape or EndGame quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReadArguments : MonoBehaviour
{
    private string myText;
    
    // Use this for initialization
    void Start()
    {
        ReadValue();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void ReadValue()
    {
        string[] cmdLineArgs = System.Environment.GetCommandLineArgs();
        foreach (string arg in cmdLineArgs)
        {
            // The arguments are joined with no separator, so the match text may span two adjacent
            // arguments.
            myText += arg;
        }

        if (myText.Contains("Start_Unity"))
        {
            gameObject.SetActive(false);
            SceneManager.LoadScene(1);
           
        }
        else
        {
            Debug.Log("ERROR : 31118");
        }
    }

    public void EndGame()
    {
        Application.Quit();
    }
}
