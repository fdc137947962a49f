/*
 * Pause dialog with two actions, each closing the dialog first: go back to the title scene, or
 * restart the level by sending OnRestartLevel to the game controller.
 */
using Sister.Common;
using UnityEngine;

public class PauseDialog : BaseDialog
{
    protected override void Start()
    {
        base.Start();
    }

    public void OnBackClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        DialogController.instance.CloseCurrentDialog();
        Util.ChangeScene(GameScene.TitleScene, true);
    }

    public void OnRestartClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        DialogController.instance.CloseCurrentDialog();
        Util.FindGameController().SendMessage("OnRestartLevel");
    }
}
