/// <summary>
/// Its only member, PRACTICE_FREE, has the value 2.
/// </summary>
public enum GAMETYPE
{
    PRACTICE_FREE = 2,
}
