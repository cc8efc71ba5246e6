/// <summary>
/// Flags enum whose only member is Idle, zero.
/// </summary>
[System.Flags]
public enum PitcherStudyState
{
    Idle = 0,
}
