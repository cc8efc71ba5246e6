/// <summary>
/// Single-bit flags 1 to 8 that combine; Idle is none.
/// </summary>
[System.Flags]
public enum EspressoState
{
    Idle = 0,
    InMachine = 1,
    FillCofee = 2,
    GetCoffee = 4,
    Delivery = 8,
}
