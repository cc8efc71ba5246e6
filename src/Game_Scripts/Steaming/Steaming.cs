/*
 * Returns steaming hints by casting the argument to Washing_Info and indexing lstHintObj with its
 * number.
 */
using System.Collections.Generic;
using UnityEngine;

public class Steaming : ThemaMgr
{
    [SerializeField]
    private List<ThrowObject_Renew> lstHintObj;

    public override ThrowObject_Renew GetHintObject(object obj)
    {
        return lstHintObj[(int)(Washing_Info)obj];
    }
}
