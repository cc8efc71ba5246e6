/// <summary>
/// Single bits 1 to 16 combine by OR; Idle means none set.
/// </summary>
[System.Flags]
public enum Cappuchino_State
{
    Idle = 0,
    PickCup = 1,
    GetCoffee = 2,
    GetMilk = 4,
    GetCinamon = 8,
    Delivery = 16,
}
