using System.Collections.Generic;
using UnityEngine;

public enum CleanUp_Object
{

}

public enum CleanUp_Info
{
    Main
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
