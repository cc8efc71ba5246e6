/*
 * Static settings and session state shared across scenes: mode and theme numbers, user identity,
 * network and login flags, hover flags and a statistics dictionary. Other classes read gamemode
 * directly and compare it with Game_Mode values; it starts at -1. isServer makes client-only
 * triggers skip their work.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class VRConfig
{
    public static int thematype = 0;
    public static int gamemode = -1;
    public static int sceneno = 0;
    public static string nickname = "Guest";
    public static string macaddr = string.Empty;
    public static Dictionary<string, object> dicStat;
    public static int longScore = 0;
    public static int gameno = 0;
    public static int step = 0;
    public static string userid = "";

    public static string serverip = "192.168.0.4";
    public static string ssid = "";
    public static int playmode = 0;
    public static bool silsipmode = true;

    public static bool isShowReplay = false;
    public static bool isGame = false;
    public static bool isGoogleLogin = false;
    public static bool isVerify = false;
    public static string sEmail = string.Empty;

    public static int gametype = 0;

    public static int grade = 0;

    public static bool isPlay = false;

    public static bool isServer = false;

    public static bool isReady = false;

    public static int nCurrentNode = -1;

    public static bool isGuide = true;

    public static int nLanguage = 0;

    public static bool isHover_Left = false;
    public static bool isHover_Right = false;

    public static int GetGrade(int grade, int score)
    {
        // A grade below 1 always gives 0; otherwise the score picks 1, 2 or 3. For example, grade
        // 1 with score 1500 gives 2, and score 2000 gives 3.
        if (grade >= 1)
        {
            if (score >= 2000)
            {
                return 3;
            }
            else if (score >= 1001)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        return 0;
    }


    public static string GetMacAddress()
    {
        // Returns the first interface with a non-empty physical address, in enumeration order, as
        // the unseparated hex string PhysicalAddress.ToString produces; returns empty when no
        // interface has one.
        foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
        {
            System.Net.NetworkInformation.PhysicalAddress address = nic.GetPhysicalAddress();

            if (address.ToString() != "")
            {
                return address.ToString();
            }
        }
        return string.Empty;
    }

    public static void Save()
    {
        // The dictionary is stored as JSON, then Base64 of its UTF-8 bytes, under the User_Statis
        // key, so a loader must reverse both steps. PlayerPrefs may not reach disk until
        // PlayerPrefs.Save is called or the app quits.
        string tmp = MiniJSON.Json.Serialize(dicStat);
        tmp = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(tmp));
        PlayerPrefs.SetString("User_Statis", tmp);
    }
}
