// 테마 번호 (VRConfig.sceneno / nCurThemaNo)
public enum Verify
{
    ExamSilsip = 1,
    SelCoffeeSilsip = 9,
    GuestSilsip = 10,
}
