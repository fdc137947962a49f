/// <summary>
/// 场景名称，ToString() 即场景名
/// </summary>
public enum GameScene
{
    TitleScene,
    GameScene
}
