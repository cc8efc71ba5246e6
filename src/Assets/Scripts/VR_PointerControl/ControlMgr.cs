/*
 * Switches the VR rig between hand models and controller models by toggling two object lists,
 * reached through a lazily found singleton.
 */
using System.Collections.Generic;
using UnityEngine;

//  손, 컨트롤러로 바꾸기
public class ControlMgr : MonoBehaviour
{
    public List<GameObject> lstHand, lstController;

    public static ControlMgr _instance = null;

    public static ControlMgr GetInstance()
    {
        if (_instance == null)
        {
            // Caches the first ControlMgr found in the scene; it stays null if none exists.
            _instance = FindObjectOfType<ControlMgr>();
        }

        return _instance;
    }

    public void SetController()
    {
        Debug.Log("Call SetController");
        // Deactivates one list before activating the other, so an object in both lists ends up
        // active.
        foreach (var o in lstHand)
        {
            o.SetActive(false);
        }
        foreach (var o in lstController)
        {
            o.SetActive(true);
        }
    }

    public void SetHand()
    {
        Debug.Log("Call SetHand");
        foreach (var o in lstController)
        {
            o.SetActive(false);
        }
        foreach (var o in lstHand)
        {
            o.SetActive(true);
        }
    }
    public void HideControl()
    {
        Debug.Log("Call HideControl");
        foreach (var o in lstController)
        {
            o.SetActive(false);
        }
        foreach (var o in lstHand)
        {
            o.SetActive(false);
        }
    }

}
