/*
 * Scene-side toggle button that adds a UIElement_Oculus_Toggle at runtime, hands it the serialized
 * images and materials, and forwards redraws and play-mode selection to it. OnSilsip flips
 * VRConfig.silsipmode, stores it in PlayerPrefs and the save data, updates the label and redraws.
 */
using Oculus.Interaction;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Interactive_Element_Toggle : MonoBehaviour
{
    /// <summary>
    /// Passed to the toggle, which colors every image with matImg[0] when unselected and matImg[1]
    /// when selected, so two materials are needed.
    /// </summary>
    [SerializeField]
    private Image[] imgState;
    [SerializeField]
    private Material[] matImg;

    [SerializeField]
    private TextMeshPro text;
    private UIElement_Oculus_Toggle component;

    private void Awake()
    {
        if (component == null)
        {
            component = gameObject.AddComponent<UIElement_Oculus_Toggle>();
            if (component != null)
            {
                component.SetData(imgState, matImg);
            }
        }
    }

    private void Init()
    {
        component = gameObject.AddComponent<UIElement_Oculus_Toggle>();
        if (component != null)
        {
            component.SetData(imgState, matImg);
            if (text != null)
            {
                text.text = VRConfig.silsipmode ? "시연 ON" : "시연 OFF";
            }
            component.DrawUI();
        }
    }

    /// <summary>
    /// Falls back to Init when no toggle component exists yet.
    /// </summary>
    public void DrawUI()
    {
        if (component != null)
        {
            component.DrawUI();
            return;
        }
        Init();
    }

    /// <summary>
    /// The other button must already have its toggle component, because its DrawUI is called as
    /// well.
    /// </summary>
    public void OnSelectPlayMode(Interactive_Element_Toggle other)
    {
        if (null != component)
        {
            component.OnSelectPlayMode(other.component);
        }
    }

    public void OnSilsip()
    {
        VRConfig.silsipmode = !VRConfig.silsipmode;
        // Stored under silsiptype as 1 for on and 0 for off.
        PlayerPrefs.SetInt("silsiptype", VRConfig.silsipmode ? 1 : 0);
        Lorvetix.SaveData.SaveOption(Lorvetix.Setting.Demo, VRConfig.silsipmode);
        PlayerPrefs.Save();
        if (text != null)
        {
            text.text = (VRConfig.silsipmode ? "시연 ON" : "시연 OFF");
        }
        component.DrawUI();
    }
}
