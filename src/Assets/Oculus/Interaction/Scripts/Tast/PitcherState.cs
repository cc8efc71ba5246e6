/// <summary>
/// Single-bit flags from 1 to 65536, with 16384 skipped. Test_MilkSteaming is the same bit as
/// NozzleDensity, 2048, so the two compare equal.
/// </summary>
[System.Flags]
public enum PitcherState
{
    Idle = 0,
    PickPitcher = 1,
    PickMilk = 2,
    PickHangju = 4,
    TorrentState = 8,
    CompleteFilledMilk = 16,
    Test_CheckLever = 32,
    LessFOAM = 64,
    Test_LevelClean = 128,
    Nozzle_Up = 256,
    Pitcher_in_Nozzle = 512,
    Lever_On = 1024,
    NozzleDensity = 2048,
    Steaming = 4096,
    CompleteSteaming = 8192,
    Test_MilkSteaming = NozzleDensity,
    Fill_Cup_Milk = 32768,
    MADE = 65536,
}
