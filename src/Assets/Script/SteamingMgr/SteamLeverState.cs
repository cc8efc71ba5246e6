/// <summary>
/// Flags enum whose only member is the empty value Idle.
/// </summary>
[System.Flags]
public enum SteamLeverState
{
    Idle = 0,
}
