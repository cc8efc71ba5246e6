/*
 * Maps CleanUp_Info steps to inspector-assigned hints. GetHintObject indexes lstHintObj by the
 * enum number, so the list order must follow the enum.
 */
using System.Collections.Generic;
using UnityEngine;

public enum CleanUp_Object
{

}

public enum CleanUp_Info
{
    Main,
    GroupHead_Left = 1,
    KnockBox = 2,
    Sponge_Porter = 3,
    PorterFilter = 4,
    CleanTable = 5,
}

public class CleanUp : ThemaMgr
{
    [SerializeField]
    private List<ThrowObject_Renew> lstHintObj;

    public override ThrowObject_Renew GetHintObject(object obj)
    {
        return lstHintObj[(int)(CleanUp_Info)obj];
    }
}
