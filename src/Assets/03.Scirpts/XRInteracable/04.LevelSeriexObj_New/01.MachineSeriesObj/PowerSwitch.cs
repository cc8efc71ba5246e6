/*
 * Power switch that, in Silsip mode within the Learning theme, takes part in the learning steps
 * and requests the result once learned. In every other case a press toggles the game pause. A
 * "Sub" renderer follows the hover material.
 */
using UnityEngine;

public class PowerSwitch : ThrowObject_Learning
{
    Renderer subRender;
    protected override void DynamicInfo()
    {
        // baseMaterial is taken from the Base child's renderer, so SubRelease restores the Sub
        // renderer to that material.
        baseRender = transform.Find("Base").GetComponent<Renderer>();
        subRender = transform.Find("Sub").GetComponent<Renderer>();

        baseMaterial = baseRender.material;
    }
    public override void HideGuide()
    {
        base.HideGuide();
    }

    protected override void AfterLerning()
    {
        GameMgr.GetInstance().Result();
    }


    /// <summary>
    /// The log line runs on every press.
    /// </summary>
    public override void AttachEffect()
    {
        Debug.Log("VRConfig.gamemode: " + VRConfig.gamemode);
        if (VRConfig.gamemode == (int)Game_Mode.Silsip && GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            
            base.AttachEffect();
        }
        else
        {
            GameMgr.GetInstance().TogglePause();
        }
    }
    protected override void SubHover()
    {
        subRender.material = hoverMaterial;
    }
    protected override void SubRelease()
    {
        subRender.material = baseMaterial;
    }
}
