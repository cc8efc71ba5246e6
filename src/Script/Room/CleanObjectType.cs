/// <summary>
/// Plain enum: Cup is 0, Dish is 1.
/// </summary>
public enum CleanObjectType
{
    Cup = 0,
    Dish = 1,
}
