/*
 * Serializable ranking entry; order defaults to -1 and the strings start out empty.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class RankData
{
    public int grade;
    public int score;
    public int order = -1;
    public string nickname = string.Empty;
    public string time = string.Empty;
    public string regtime = string.Empty;
}
