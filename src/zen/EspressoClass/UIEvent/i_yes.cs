/*
 * The "yes" answer of the exit confirmation. Outside the Learning theme in Silsip mode, a touch
 * quits the application, otherwise the base learning behaviour runs. Hovering toggles HoverEffect.
 */
using UnityEngine;

public class i_yes : ThrowObject_Learning
{

    [SerializeField]
    GameObject HoverEffect;

    public override void AttachEffect()
    {
        if (VRConfig.gamemode == (int)Game_Mode.Silsip && GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            base.AttachEffect();

        }
        else
        {
            Application.Quit();
        }
    }

    protected override void SubHover()
    {
        HoverEffect.SetActive(true);
    }

    protected override void SubRelease()
    {
        HoverEffect.SetActive(false);
    }
}
