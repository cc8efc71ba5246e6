// 두 개의 클립 배열 인덱스
public enum SoundEffect
{
    // lstAudioSF ("Sound/<Language>/SEffect")
    Fail_to_steam = 0,
    CrawlDanger = 1,
    Fail_to_syrup = 3,
    Fail_to_drizzle = 4,
    Fail_FirstExplain = 5,
    Fail_Audio = 6,
    Sucess_Audio = 7,
    FromStart = 8,

    // lstEffectClip ("Effects/")
    Bell = 0,
    /// <summary>
    /// This group reuses numbers from the first group, e.g. CatCoin and Fail_to_syrup are both 3
    /// and GameOver and FromStart both 8. Such members compare equal, and ToString on a shared
    /// value may return either name.
    /// </summary>
    CatAngry = 2,
    CatCoin = 3,
    CatHappy = 4,
    Complete = 5,
    Control_Choice = 6,
    Control_Focus = 7,
    EspresoMachine = 11,
    GameOver = 8,
    Get = 9,
    GetCoin = 10,
    Grinder = 12,
    Ice_Drop = 13,
    Ice_Get = 14,
    OrderFail = 16,
    Payment = 17,
    Pos_Touch = 18,
    ServingFood = 19,
    Spoon = 20,
    Steaming = 21,
    Steaming_End = 22,
    Steaming_Inside = 23,
    Steaming_Surface = 29,
    Water = 31,
}
