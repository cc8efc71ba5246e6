/// <summary>
/// Names only the values 6 and 7.
/// </summary>
public enum ThemaNumber
{
    Latte_Macchiato = 6,
    Mocha = 7,
}
