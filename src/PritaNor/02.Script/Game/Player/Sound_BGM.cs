// SoundMgr.lstBgmClip index
public enum Sound_BGM
{
	Thema0 = 0,
	Thema1 = 1,
	Thema2 = 2,
	Game2 = 3,
}
