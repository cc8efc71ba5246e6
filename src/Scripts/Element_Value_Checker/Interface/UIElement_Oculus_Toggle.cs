/*
 * Selection-aware button: DrawUI gives all of its images the normal or selected material based on
 * VRConfig, picking the setting by GameObject name. OnSelectPlayMode writes this button's value to
 * VRConfig and PlayerPrefs, then redraws both itself and its partner button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIElement_Oculus_Toggle : UIElement_Oculus
{
    private Image[] imgState;
    private Material[] matImg;

    public void SetData(Image[] images, Material[] materials)
    {
        imgState = images;
        matImg = materials;
    }

    public void DrawUI()
    {
        // 이 버튼이 고른 값이 현재 값이면 선택 이미지
        bool isSelect = VRConfig.silsipmode;
        // Any name other than these four falls back to VRConfig.silsipmode.
        if (gameObject.name.Equals("BtnSingle"))
        {
            isSelect = (VRConfig.playmode == 0);
        }
        else if (gameObject.name.Equals("BtnOnline"))
        {
            isSelect = (VRConfig.playmode == 1);
        }
        else if (gameObject.name.Equals("BtnSix"))
        {
            isSelect = (VRConfig.gametype == (int)ePlayMode.Normal);
        }
        else if (gameObject.name.Equals("BtnUnlimit"))
        {
            isSelect = (VRConfig.gametype == (int)ePlayMode.Unlimit);
        }

        for (int i = 0; i < imgState.Length; i++)
        {
            // Example: BtnOnline with playmode 1 is selected and gets matImg[1].
            imgState[i].material = matImg[isSelect ? 1 : 0];
        }
    }

    public void OnSelectPlayMode(UIElement_Oculus_Toggle other)
    {
        Debug.Log("CallPlayMode");
        if (gameObject.name.Equals("BtnSingle"))
        {
            VRConfig.playmode = 0;
        }
        else if (gameObject.name.Equals("BtnOnline"))
        {
            VRConfig.playmode = 1;
        }
        else if (gameObject.name.Equals("BtnSix"))
        {
            VRConfig.gametype = (int)ePlayMode.Normal;
        }
        else if (gameObject.name.Equals("BtnUnlimit"))
        {
            VRConfig.gametype = (int)ePlayMode.Unlimit;
        }

        // Both settings are saved no matter which one changed.
        PlayerPrefs.SetInt("playmode", VRConfig.playmode);
        PlayerPrefs.SetInt("gametype", VRConfig.gametype);
        PlayerPrefs.Save();

        DrawUI();
        // Redrawing the partner swaps the pair: after BtnSingle sets playmode 0, BtnOnline sees
        // playmode != 1 and gets matImg[0].
        other.DrawUI();
    }
}
