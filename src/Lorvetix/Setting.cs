namespace Lorvetix
{
    // 저장되는 옵션 (PlayerPrefs)
    public enum Setting
    {
        SFX,
        BGM,
        Demo,
        License,
    }
}
