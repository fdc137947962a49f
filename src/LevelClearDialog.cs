/*
 * Level-complete dialog. It shows the star rating and bonus from GameState, plays the win sound,
 * and offers back to the title, restart or next level. Restart and next close the dialog and then
 * ask the game controller by SendMessage, so the handler names must match methods there.
 */
using Sister.Common;
using UnityEngine;
using UnityEngine.UI;

public class LevelClearDialog : BaseDialog
{
    public Text bonusText;
    public RatingBar ratingBar;

    protected override void Start()
    {
        base.Start();
        // Star and bonus values are read once here, so GameState must already hold them when the
        // dialog opens.
        ratingBar.SetScoreWithEffect(GameState.curLevelStar);
        bonusText.text = GameState.curLevelBonus.ToString();

        Sound.instance.Play(Sound.Others.Win, 1f);
    }

    public void OnBackClick()
    {
        Sound.instance.Play(Sound.Others.Cancel, 1f);

        DialogController.instance.CloseCurrentDialog();
        Util.ChangeScene(GameScene.TitleScene, true);
    }

    public void OnRestartClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        DialogController.instance.CloseCurrentDialog();
        Util.FindGameController().SendMessage("OnRestartLevel");
    }

    public void OnNextClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        DialogController.instance.CloseCurrentDialog();
        Util.FindGameController().SendMessage("OnNextLevel");
    }
}
