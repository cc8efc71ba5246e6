using UnityEngine;

public class i_yes : ThrowObject_Learning
{

    [SerializeField]
    GameObject HoverEffect;

    public override void AttachEffect()
    {
        if (VRConfig.gamemode == 2 && GameMgr.GetInstance().nCurThemaNo == 0)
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
