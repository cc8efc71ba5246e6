/*
 * In Game mode with the Winter theme, enables the girl's hat object at Start; GetThemas returns
 * the inspector-assigned theme array.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
    public ThemaMgr[] arrThemas;
    [SerializeField]
    private GameObject objGirlHat;

    public ThemaMgr[] GetThemas()
    {
        return arrThemas;
    }

    private void Start()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Game)
        {
            if (VRConfig.thematype == (int)Thema.Winter)
                objGirlHat.SetActive(true);
        }
    }
}
