/*
 * Order theme with a single Main step and nothing added to ThemaMgr.
 */
using UnityEngine;

public enum Order_Object
{

}

public enum Order_Info
{
    Main
}

public class Order : ThemaMgr
{
}
