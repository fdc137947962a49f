using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // The scenes the editor would hold, built in code. Objects a builder creates are that scene's roots;
    // the engine awakes them once the build is done. Prefabs are templates built in Engine.BuildPrefab().
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("TitleScene", TitleSceneBuilder.Build);
            Engine.RegisterScene("GameScene", GameSceneBuilder.Build);
            Engine.RegisterScene("TestScene", DebugScenes.BuildTestScene);
            Engine.RegisterScene("SettingScene", DebugScenes.BuildSettingScene);
        }

        // The root canvas of the title and the level: camera mode (720x1280 units, origin at the centre,
        // y up), tagged so the scripts find their controller on it.
        internal static Canvas CameraCanvas(string tag)
        {
            Canvas canvas = Ui.Canvas("Canvas", RenderMode.ScreenSpaceCamera);
            canvas.worldCamera = Camera.main;
            canvas.gameObject.tag = tag;
            return canvas;
        }

        // A gold icon and a label that follows the balance.
        internal static GameObject GoldLabel(Transform parent, float x, float y)
        {
            GameObject gold = Ui.Node("Gold", parent, x, y, 200, 80);
            Ui.Image("GoldImage", gold.transform, "gold", -50, 0, 50, 50, false);
            Ui.Text("GoldText", gold.transform, "0", 30, 0, 120, 60).gameObject.AddComponent<CurrencyBallance>();
            return gold;
        }

        internal static RatingStar Star(Transform parent, string name, float x, float y, float size)
        {
            RatingStar star = Ui.Node(name, parent, x, y, size, size).AddComponent<RatingStar>();
            star.imageGray = Ui.Image("Gray", star.transform, "star_gray", 0, 0, size, size, false);
            star.imageH = Ui.Image("Lit", star.transform, "star", 0, 0, size, size, false);
            return star;
        }
    }
}
