/*
 * Reports active to the interaction SDK whenever the game manager's menu UI is closed, and checks
 * nothing else.
 */
using Oculus.Interaction;
using UnityEngine;

public class InGameActiveState : MonoBehaviour, IActiveState
{
    public bool Active
    {
        get
        {
            return !GameMgr.GetInstance().Active_MenuUI;
        }
    }
}
