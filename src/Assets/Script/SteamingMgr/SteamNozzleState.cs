/// <summary>
/// Flags: InPitcher 1 and NozzleClean 2 combine; Idle is neither.
/// </summary>
[System.Flags]
public enum SteamNozzleState
{
    Idle = 0,
    InPitcher = 1,
    NozzleClean = 2,
}
