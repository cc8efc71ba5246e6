/// <summary>
/// Single-bit flags that combine by OR; Idle, zero, means none.
/// </summary>
[System.Flags]
public enum IceCupState
{
    Idle = 0,
    Pick_Cup = 1,
    InMachine = 2,
    FillIce_Cup = 4,
    FillWater = 8,
    FillEspreso = 16,
}
