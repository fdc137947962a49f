/*
 * Builds two debug scenes directly in code, each on an overlay canvas. BuildTestScene creates a
 * GameMaster and a TestController, then wires four text rows, two trail end points and a trail
 * sprite to the controller. That sprite sits on its own camera canvas. The scene also gets buttons
 * for particles, quest level 1 and the title scene, plus a collider image. BuildSettingScene wires
 * a SettingController to two boxes that carry EventTriggers. Its only button leads back to the
 * title scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    // The debug scenes, on overlay canvases (world position = screen pixels).
    public static class DebugScenes
    {
        public static void BuildTestScene()
        {
            GameObject gameMaster = GameMasterPrefab.Build();
            Canvas canvas = Ui.Canvas("Canvas", RenderMode.ScreenSpaceOverlay);
            Transform root = canvas.transform;
            TestController test = canvas.gameObject.AddComponent<TestController>();
            test.gameMaster = gameMaster;
            test.rubbishTexts = new Text[4];
            // Rows stack downward from y 520 in steps of 60: i = 0..3 gives 520, 460, 400 and 340,
            // and each row is 50 tall, so a 10-unit gap separates them.
            for (int i = 0; i < 4; i++) test.rubbishTexts[i] = Ui.Text("RubbishText" + (i + 1), root, "", 0, 520 - 60 * i, 500, 50);
            test.trStart = Ui.Node("TrailStart", root, -250, 120, 20, 20).transform;
            test.trEnd = Ui.Node("TrailEnd", root, 250, 280, 20, 20).transform;
            // The trail sprite lives in world units, as a sprite the camera draws: a camera canvas shows it.
            Canvas trailCanvas = Ui.Canvas("TrailCanvas", RenderMode.ScreenSpaceCamera, 1);
            test.trailSprite = Ui.Image("TrailSprite", trailCanvas.transform, "trail", 0, 0, 60, 60, false).transform;

            // Only this button names a target and a method, so it calls
            // TestController.OnParticleClick. The buttons below pass null and act through the
            // components added to them.
            Ui.Button("ParticleButton", root, "粒子", 0, 0, test, "OnParticleClick");
            ButtonStartGame start = Ui.Button("StartGameButton", root, "开始任务模式第1关", 0, -150, null, null, 400, 80).gameObject.AddComponent<ButtonStartGame>();
            start.mode = GameMode.QUEST;
            start.level = 1;
            Ui.Button("GotoTitleButton", root, "返回标题", 0, -270, null, null, 300, 80).gameObject.AddComponent<ButtonGotoScene>().scene = GameScene.TitleScene;
            Ui.Image("TestCollider", root, "collider", 0, -400, 200, 100).gameObject.AddComponent<TestCollider>();

            // Host.Show reads the particle count through this factory's instance, so particles
            // appear in the screen listing only while a factory exists.
            new GameObject("ParticleFactory").AddComponent<PE2D.ParticleFactory>();
        }

        public static void BuildSettingScene()
        {
            // The scene has no BaseController; started directly, it still needs the sounds its button plays.
            if (DonotDestroyOnLoad.instance == null) Object.Instantiate(GameMasterPrefab.Build());

            Canvas canvas = Ui.Canvas("Canvas", RenderMode.ScreenSpaceOverlay);
            Transform root = canvas.transform;
            SettingController setting = canvas.gameObject.AddComponent<SettingController>();
            Image box1 = Ui.Image("Box1", root, "box", -200, 150, 150, 150);
            // The EventTrigger is what makes Host.Tappable number a box, so press, move and
            // release can reach it.
            box1.gameObject.AddComponent<EventTrigger>();
            Image box2 = Ui.Image("Box2", root, "box", 200, 150, 150, 150);
            box2.gameObject.AddComponent<EventTrigger>();
            setting.moveObj = box1.gameObject;
            setting.tr1 = box1.rectTransform;
            setting.tr2 = box2.rectTransform;
            setting.image2 = box2;
            Ui.Button("GotoTitleButton", root, "返回标题", 0, -400, null, null, 300, 80).gameObject.AddComponent<ButtonGotoScene>().scene = GameScene.TitleScene;
        }
    }
}
