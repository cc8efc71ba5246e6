// VRConfig.thematype: Resources "Guest/<name>"
public enum Thema
{
    City = 0,
    Beach = 1,
    Winter = 2,
}
