// VRConfig.gametype
public enum ePlayMode
{
    /// <summary>
    /// Normal is 0, so a default ePlayMode is Normal.
    /// </summary>
    Normal = 0,
    Unlimit = 1,
}
