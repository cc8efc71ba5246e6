// VRConfig.nLanguage: Resources "Sound/<name>"
public enum Language
{
    Korean = 0,
    English = 1,
}
