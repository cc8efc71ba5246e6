/// <summary>
/// Two members: CASH is 0, CARD is 1.
/// </summary>
public enum PAYTYPE
{
    CASH = 0,
    CARD = 1,
}
