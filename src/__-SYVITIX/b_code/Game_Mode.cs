// VRConfig.gamemode
public enum Game_Mode
{
    /// <summary>
    /// None is -1, so the zero default is Study.
    /// </summary>
    None = -1,
    Study = 0,
    Help = 1,
    Silsip = 2,
    Exam = 3,
    Game = 4,
    Healing = 5,
}
