/// <summary>
/// Plain enum of two values, Left 0 and Right 1.
/// </summary>
public enum MachineType
{
    Left = 0,
    Right = 1,
}
