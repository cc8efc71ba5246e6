/// <summary>
/// Plain enum: Main is 0, MilkBox 1.
/// </summary>
public enum Steaming_Info
{
    Main = 0,
    MilkBox = 1,
}
