/*
 * Title screen. Start initialises the TalkingData analytics SDK, shows the highest level reached
 * in quest and sort modes, shows a ghost for each mode marked dead, and shows the banner ad. Each
 * start button sets the GameState mode and level. It then opens the game-over dialog in title mode
 * if that mode is dead, or loads the game scene otherwise. Escape asks for confirmation before
 * quitting, and OnMessageRivive, sent by GameOverDialog, refreshes the ghosts.
 */
using System;
using Sister.Common;
using UnityEngine;
using UnityEngine.UI;

public class TitleController : BaseController
{
    public Text scoreText;
    public GameObject ghost1;
    public GameObject ghost2;

    protected override void Start()
    {
        base.Start();

        Debug.Log("TalkingData SDK  init begin ");
        //                    app id                  channel name
		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "Develop");
        // The device id doubles as the analytics account id.
        TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        Debug.Log("TalkingData SDK  init completed ");

        int questMaxLevel = DataManager.GetInstance().GetData().GetLevelHighest(GameMode.QUEST);
        int sortMaxLevel = DataManager.GetInstance().GetData().GetLevelHighest(GameMode.SORT);
        scoreText.text = String.Format("任务模式：{0}关   分类模式：{1}关", questMaxLevel, sortMaxLevel);

        UpdateUI();

        // 展示底部横幅广告
        AdController.instance.ShowBanner(true);

        TalkingDataUtil.OnEventHighestLevel();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
    }

    private void UpdateUI()
    {
        // Each ghost is visible exactly while its mode is marked dead.
        ghost1.SetActive(DataManager.GetInstance().GetData().IsDead(GameMode.QUEST));
        ghost2.SetActive(DataManager.GetInstance().GetData().IsDead(GameMode.SORT));
    }

    // 复活药水被使用了
    private void OnMessageRivive()
    {
        Debug.Log("TitleController-OnMessageRivive()");
        UpdateUI();
    }

    public void OnStartQuestGameClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        GameState.curMode = GameMode.QUEST;
        // The level entered is one past the stored value. Example: stored 3 starts level 4.
        GameState.curLevel = DataManager.GetInstance().GetData().GetLevel(GameState.curMode) + 1;

        // 查看是否已经死亡
        if (DataManager.GetInstance().GetData().IsDead(GameState.curMode))
        {
            // Set before the dialog is shown so its Start picks the title-screen layout.
            GameOverDialog.isFromTitle = true;
            DialogController.instance.ShowDialog(DialogType.GameOver, DialogShow.STACK);
        } else
        {
            Util.ChangeScene(GameScene.GameScene, true);
        }
    }

    public void OnStartSortGameClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);

        GameState.curMode = GameMode.SORT;
        GameState.curLevel = DataManager.GetInstance().GetData().GetLevel(GameState.curMode) + 1;

        // 查看是否已经死亡
        if (DataManager.GetInstance().GetData().IsDead(GameState.curMode))
        {
            GameOverDialog.isFromTitle = true;
            DialogController.instance.ShowDialog(DialogType.GameOver, DialogShow.STACK);
        }
        else
        {
            Util.ChangeScene(GameScene.GameScene, true);
        }
    }

    public void OnRewardBtnClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        AdController.instance.ShowRewardVideo();
        TalkingDataUtil.OnEventChestClick();
    }

    private void ShowExitDialog()
    {
        Debug.Log("ShowExitDialog()");
        string title = "退出";
        string msg = "确定要退出游戏吗？";
        DialogController.instance.ShowYesNoDialog(title, msg,
            () =>
            {
                // Closes the confirmation first, then quits through Util.
                DialogController.instance.CloseCurrentDialog();
                Debug.Log("Application.Quit();");
                Util.QuitGame();
            }, null, DialogShow.STACK);
    }

    private void OnDestroy()
    {
		// Pairs with TalkingDataGA.OnStart in Start, ending the analytics session when the title
		// screen goes away.
		TalkingDataGA.OnEnd();
	}
}
