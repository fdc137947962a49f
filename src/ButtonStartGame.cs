using Sister.Common;
using UnityEngine;

/// <summary>
/// On click, stores the configured level and mode in GameState before loading GameScene, so both
/// are already set when the scene changes.
/// </summary>
public class ButtonStartGame : BaseButton
{
    public GameMode mode;
    public int level;

    public override void OnButtonClick()
    {
        base.OnButtonClick();
        GameState.curLevel = level;
        GameState.curMode = mode;
        Util.ChangeScene(GameScene.GameScene, true);
    }
}
