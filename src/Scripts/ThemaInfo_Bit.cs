// 테마별 비트 (1 << nCurThemaNo)
[System.Flags]
public enum ThemaInfo_Bit
{
    Idle = 0,
    /// <summary>
    /// Each bit is 1 shifted by the matching theme number, e.g. Order is 1 &lt;&lt; 10 = 1024.
    /// </summary>
    Learning = 1 << 0,
    Espresso = 1 << 1,
    Americano_Hot = 1 << 2,
    Americano_Ice = 1 << 3,
    Steaming = 1 << 4,
    Cappuccino = 1 << 5,
    CaramelMacchiato = 1 << 6,
    CafeMocha = 1 << 7,
    CleanUp = 1 << 8,
    WashingDishes = 1 << 9,
    Order = 1 << 10,
}
