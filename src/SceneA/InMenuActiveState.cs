/*
 * Reports active while the menu UI is open, a popup is shown, or the game mode is Healing, so a
 * popup over a closed menu makes this and the in-game state active together.
 */
using Oculus.Interaction;
using UnityEngine;

public class InMenuActiveState : MonoBehaviour, IActiveState
{
    public bool Active
    {
        get
        {
            return GameMgr.GetInstance().Active_MenuUI || Lorvetix.UISystemR.Instance.bActivePopup || VRConfig.gamemode == (int)Game_Mode.Healing;
        }
    }
}
