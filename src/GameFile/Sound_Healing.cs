// Resources "BGM/healing/<name>"
public enum Sound_Healing
{
    City = 0,
    Beach = 1,
    Winter = 2,
}
