/*
 * Defines a cinnamon-powder pour object. It registers itself as the Cinamon liquid type and picks
 * a random pour scale. Grabbing and releasing toggle its effect, and in the Cappuccino theme they
 * also drive the cup and hint display.
 */
using UnityEngine;
using UnityEngine.Events;

using static EspresoCup_Renew;

public class CinamonPowder : ThrowObject_Liquid
{
    protected override void DynamicInfo()
    {
        SettingType(LiquidType.Cinamon);
        InitLiquid();
    }

    protected override float DynamicScale()
    {
        // With float arguments Random.Range includes both ends, so each call returns a scale from
        // 0.03 to 0.1.
        return Random.Range(0.03f, 0.1f);
    }

    public override void AttachEffect()
    {
        DynamicEffect();
    }

    public override void DynamicEffect()
    {
        ThemaMgr thema = GameMgr.GetInstance().nCurThema;

        // Only while bActiveEvent is set, grabbing hides the effect, and in the Cappuccino theme
        // the theme object is used as Cappuchino to show its cup.
        if (bActiveEvent)
        {
            HideEffect();

            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Cappuccino)
            {
                (thema as Cappuchino).ShowCup();
            }
        }
    }

    public override void DetachEffect()
    {
        if (bActiveEvent)
        {
            // Releasing shows the effect again and, in the Cappuccino theme, hides the theme's
            // array hint.
            ShowEffect();

            ThemaMgr thema = GameMgr.GetInstance().nCurThema;

            if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Cappuccino)
            {
                thema.Hide_ArrayHint();
            }
        }
    }

    protected override void PlayLiquidSound()
    {
        GameMgr.GetInstance().PlayPowder();
    }

    protected override void StopLiquidSound()
    {
        GameMgr.GetInstance().StopPowder();
    }
}
