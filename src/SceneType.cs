/// <summary>
/// Scenes SceneMgr loads. EmptyScene is first, so the start (no scene loaded yet) is not taken
/// for the login scene.
/// </summary>
public enum SceneType
{
    EmptyScene,
    LoginScene,
    SelectRoleScene,
    MainScene,
    BattleScene,
}
