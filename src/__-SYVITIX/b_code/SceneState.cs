// GameMgr.objPostProcess index
public enum SceneState
{
    Main = 0,
    Island = 1,
    InGame = 2,
}
