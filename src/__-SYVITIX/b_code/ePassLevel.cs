// VRConfig.grade
public enum ePassLevel
{
    /// <summary>
    /// Numbered 0 to 3 upward, so later members compare greater.
    /// </summary>
    Trainee = 0,
    Barista2 = 1,
    Barista1 = 2,
    ELITE = 3,
}
