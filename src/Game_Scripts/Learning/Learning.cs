using System.Collections.Generic;
using UnityEngine;

public enum Learning_Object
{

}

public enum Learning_Info
{
    Main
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
