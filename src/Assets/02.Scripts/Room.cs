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
        if (VRConfig.gamemode == 4)
        {
            if (VRConfig.thematype == 2)
                objGirlHat.SetActive(true);
        }
    }
}
