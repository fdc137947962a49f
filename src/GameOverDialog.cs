/*
 * Game-over dialog, shown either after dying in a level or, when isFromTitle is set, from the
 * title screen for a mode still marked dead. The opener sets the static flag before the dialog
 * starts, and it decides the title, the button text, whether the close button shows, whether the
 * time-up sound plays, and where each button leads. Revive spends one LIFE item and clears the
 * mode's dead mark. The other button asks for confirmation and then either returns to the title
 * scene or resets the mode's progress.
 */
using Sister.Common;
using UnityEngine;
using UnityEngine.UI;

public class GameOverDialog : BaseDialog
{
    public Text titleText;
    public Text msgText;
    public Button btn1;
    public Button btn2;
    public GameObject closeButton;

    /// <summary>
    /// Static so the opener can set it before Start runs; this class never resets it, so it keeps
    /// its last value for later openings.
    /// </summary>
    public static bool isFromTitle = false;

    protected override void Start()
    {
        base.Start();

        InitUI();

        if (!isFromTitle)
        {
            Sound.instance.Play(Sound.Others.Timeup, 1f);
        }
    }

    private void InitUI()
    {
        // The close button appears only in the title case.
        closeButton.SetActive(isFromTitle);

        if (isFromTitle)
        {
            titleText.text = "继续游戏";
            msgText.text = string.Format("当前为死亡状态，如果要继续关卡进度，请点击复活。");

            Text btnText = btn1.GetComponentInChildren<Text>();
            btnText.text = "重置游戏";
        }
    }

    public void OnBackClick()
    {
        Sound.instance.Play(Sound.Others.Cancel, 1f);

        string msg = "游戏失败了，退出关卡后依旧可以继续选择复活或者重置关卡。确定要离开吗？";
        if (isFromTitle)
        {
            msg = "重置游戏后将从第1关开始，确定要重置吗？";
        }
        DialogController.instance.ShowYesNoDialog("提示", msg,
            () =>
            {
                DialogController.instance.CloseAllDialog();

                // When leaving from a level the dead mark is kept, so the title screen later
                // offers revive or reset for this mode.
                if (!isFromTitle)
                {
                    Util.ChangeScene(GameScene.TitleScene, true);
                } else
                {
                    ShowToast("关卡进度已重置。");
                    // Reset only happens in the title case; the title controller is then told to
                    // redraw the dead markers.
                    DataManager.GetInstance().GetData().ResetLevelAndRevive(GameState.curMode);
                    Util.FindTitleController().SendMessage("OnMessageRivive");
                }

                TalkingDataUtil.OnEventResetGame(GameState.curMode, GameState.curLevel);
            }, null, DialogShow.STACK);
    }

    public void OnReviveClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        // 如果没有复活道具，弹出购买复活药水
        if (ItemController.GetItem(ItemType.LIFE) <= 0)
        {
            DialogController.instance.ShowDialog(DialogType.Shop, DialogShow.STACK);
            ShowToast("复活药水不足，请购买！");
            return;
        }

        // The check above guarantees a balance of at least 1, so this debit goes through.
        ItemController.DebitBalance(ItemType.LIFE, 1);

        // 清除死亡标记，允许继续挑战原关卡
        DataManager.GetInstance().GetData().SetDead(GameState.curMode, false);

        DialogController.instance.CloseCurrentDialog();

        if (isFromTitle)
        {
            ShowToast("复活成功。");
            // 通知TitleController，修改UI显示
            Util.FindTitleController().SendMessage("OnMessageRivive");
        } else
        {
            // 通知GameController，游戏正式开始
            Util.FindGameController().SendMessage("OnRestartLevel");
        }

        TalkingDataUtil.OnEventRevive(GameState.curMode, GameState.curLevel);
    }
}
