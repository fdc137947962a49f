/*
 * Builds the title screen in code: it makes the GameMaster template and the dialog table, then one
 * camera canvas that carries both the TitleController and the DialogController, and fills it with
 * the gold label, the mode, skill and shop buttons, the drawer and the sound toggles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // TitleScene: one camera canvas tagged "TitleController" holding the controller and the dialogs.
    public static class TitleSceneBuilder
    {
        public static void Build()
        {
            GameObject gameMaster = GameMasterPrefab.Build();
            // The array has one slot per DialogType value, indexed by the enum's number; the
            // Pause, LevelClear and TrashInfo slots stay null in this scene.
            BaseDialog[] dialogs = new BaseDialog[Enum.GetValues(typeof(DialogType)).Length];
            dialogs[(int)DialogType.GameOver] = Dialogs.GameOver();
            dialogs[(int)DialogType.Shop] = Dialogs.Shop();
            dialogs[(int)DialogType.Skill] = Dialogs.Skill();
            dialogs[(int)DialogType.RewardVideo] = Dialogs.RewardVideo();
            dialogs[(int)DialogType.YesNo] = Dialogs.YesNo();

            Canvas canvas = Scenes.CameraCanvas("TitleController");
            Transform root = canvas.transform;
            TitleController title = canvas.gameObject.AddComponent<TitleController>();
            title.gameMaster = gameMaster;
            // The dialogs are cloned under this same canvas, and ShowDialog moves each one to the
            // last sibling, so it draws above every button added below.
            DialogController dc = canvas.gameObject.AddComponent<DialogController>();
            dc.dialogs = dialogs;
            dc.dialogParent = root;

            Scenes.GoldLabel(root, 220, 580);
            // The click goes to the title controller's OnRewardBtnClick as a persistent call.
            Ui.Button("RewardButton", root, "宝箱", -250, 440, title, "OnRewardBtnClick", 140, 100).gameObject.AddComponent<RewardButtonEffect>();
            // There is no target here, so Ui.Button adds no click listener.
            Ui.Button("FreeCoinButton", root, "免费金币", 220, 440, null, null, 200, 80).gameObject.AddComponent<ButtonFreeCoin>();

            title.scoreText = Ui.Text("ScoreText", root, "", 0, 300, 640, 60);

            // The label is null, so no text child is made; the drawer's two texts, placed at the
            // same spot, take its place.
            Button drawerButton = Ui.Button("Drawer", root, null, 330, 200, null, null, 300, 80);
            MyDrawer drawer = drawerButton.gameObject.AddComponent<MyDrawer>();
            drawer.hideText = Ui.Text("HideText", drawerButton.transform, "最高成绩", -60, 0, 170, 60);
            drawer.showText = Ui.Text("ShowText", drawerButton.transform, "< 收起", -60, 0, 170, 60);
            drawerButton.onClick.AddPersistentListener(drawer, "OnDrawerClick");

            Ui.Button("QuestModeButton", root, "任务模式", 0, 80, title, "OnStartQuestGameClick", 320, 100);
            // Each ghost sits at x 220, beside the mode button on its row, and starts hidden.
            title.ghost1 = Ui.Image("Ghost1", root, "ghost", 220, 80, 80, 80, false).gameObject;
            Ui.Button("SortModeButton", root, "分类模式", 0, -60, title, "OnStartSortGameClick", 320, 100);
            title.ghost2 = Ui.Image("Ghost2", root, "ghost", 220, -60, 80, 80, false).gameObject;
            title.ghost1.SetActive(false);
            title.ghost2.SetActive(false);

            // These are runtime listeners that read DialogController.instance only at click time,
            // after the canvas's DialogController has set it in Awake.
            Ui.Button("SkillButton", root, "技能", -130, -220, null, null, 200, 90).onClick
                .AddListener(() => DialogController.instance.ShowDialog(DialogType.Skill, DialogShow.STACK));
            Ui.Button("ShopButton", root, "商店", 130, -220, null, null, 200, 90).onClick
                .AddListener(() => DialogController.instance.ShowDialog(DialogType.Shop, DialogShow.STACK));

            Ui.Toggle("SoundToggle", root, "音效", -130, -380).gameObject.AddComponent<ButtonSoundToggle>();
            Ui.Toggle("MusicToggle", root, "音乐", 130, -380).gameObject.AddComponent<ButtonMusicToggle>();
        }
    }
}
