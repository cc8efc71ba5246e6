/// <summary>
/// Single-bit flags from 1 to 1024 that combine by OR; Idle, zero, means none set.
/// </summary>
[System.Flags]
public enum MugCup_State
{
    Idle = 0,
    PickMugCup = 1,
    FillWater = 2,
    OffHandle_Water = 4,
    InMachine = 8,
    GetCoffee = 16,
    GetMilk = 32,
    PumpCaramel = 64,
    PumpChoco = 128,
    MixSpoon = 256,
    DrizzleCaramel = 512,
    DrizzleChoco = 1024,
}
