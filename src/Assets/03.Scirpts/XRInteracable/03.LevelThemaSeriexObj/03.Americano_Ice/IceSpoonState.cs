/// <summary>
/// Flags enum: Idle is zero, and GetIce is the single bit 1.
/// </summary>
[System.Flags]
public enum IceSpoonState
{
    Idle = 0,
    GetIce = 1,
}
