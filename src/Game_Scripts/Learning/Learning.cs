/*
 * Maps Learning_Info steps, one per machine part, to inspector-assigned hints. GetHintObject uses
 * the enum number as the lstHintObj index, so PowerSwitch reads element 10.
 */
using System.Collections.Generic;
using UnityEngine;

public enum Learning_Object
{

}

public enum Learning_Info
{
    Main,
    Warmer = 1,
    SteamLever = 2,
    AutoEspresso = 3,
    ManualEspresso = 4,
    Espresso_pipeL = 5,
    PressureGauge = 6,
    GroupHead = 7,
    PorterFilter = 8,
    HotWaterBtn = 9,
    PowerSwitch = 10,
}

public class Learning : ThemaMgr
{

    [SerializeField]
    private List<ThrowObject_Renew> lstHintObj;

    public override ThrowObject_Renew GetHintObject(object obj)
    {
        return lstHintObj[(int)(Learning_Info)obj];
    }

}
