// 테마 번호 (GameMgr.nCurThemaNo)
public enum ThemaInfo
{
    Learning = 0,
    Espresso = 1,
    Americano_Hot = 2,
    Americano_Ice = 3,
    Steaming = 4,
    Cappuccino = 5,
    CaramelMacchiato = 6,
    CafeMocha = 7,
    CleanUp = 8,
    WashingDishes = 9,
    Order = 10,
    /// <summary>
    /// Casting either name to int gives 10, so comparisons against nCurThemaNo cannot tell them
    /// apart.
    /// </summary>
    THEMA_POS = 10,  // Order 와 같은 값 (ThemaMgr)
    ShotEx1 = 11,
    ShotEx2 = 12,
    MakeCoffee = 13,
    FrapeCoffee = 14,
}
