/// <summary>
/// Plain enum numbered 0 to 4 in declaration order; Idle is the default.
/// </summary>
public enum PlayerStatus
{
    Idle = 0,
    Order,
    Wait,
    Eat,
    Exit,
}
