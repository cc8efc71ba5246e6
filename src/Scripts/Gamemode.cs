/// <summary>
/// Two members, 2 and 4; none has the default value 0.
/// </summary>
public enum Gamemode
{
    MachinePractice = 2,
    OrderPractice = 4,
}
