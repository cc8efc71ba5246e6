/// <summary>
/// Its only member, Step17, has the value 17.
/// </summary>
public enum UiTalkType
{
    Step17 = 17,
}
