/*
 * Builds the whole GameScene in code. It creates a GameMaster and the seven dialog prefabs indexed
 * by DialogType. On the camera canvas it adds GameController, DialogController and
 * GuideController, plus a Prefabs component holding runtime prefabs. It then lays out the visible
 * parts and links each one to GameController's fields. The particle factory is created last as a
 * separate root.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // GameScene: one camera canvas tagged "GameController" (720x1280 units, y up) holding the level's
    // controllers; top bar at y 580, quest bar 470, touch hint 380, rubbish area 660x560 at y 60, items at
    // y -300, the four bins at y -500, and the protective screen as the last child.
    public static class GameSceneBuilder
    {
        public static void Build()
        {
            GameObject gameMaster = GameMasterPrefab.Build();
            // The array is sized by the number of DialogType values and filled by value. A
            // DialogType without a line below would leave a null entry.
            BaseDialog[] dialogs = new BaseDialog[Enum.GetValues(typeof(DialogType)).Length];
            dialogs[(int)DialogType.Pause] = Dialogs.Pause();
            dialogs[(int)DialogType.GameOver] = Dialogs.GameOver();
            dialogs[(int)DialogType.LevelClear] = Dialogs.LevelClear();
            dialogs[(int)DialogType.Shop] = Dialogs.Shop();
            dialogs[(int)DialogType.RewardVideo] = Dialogs.RewardVideo();
            dialogs[(int)DialogType.TrashInfo] = Dialogs.TrashInfo();
            dialogs[(int)DialogType.YesNo] = Dialogs.YesNo();

            Canvas canvas = Scenes.CameraCanvas("GameController");
            Transform root = canvas.transform;
            GameController gc = canvas.gameObject.AddComponent<GameController>();
            gc.gameMaster = gameMaster;
            gc._canvas = canvas;
            gc.shopItemDef = Resources.Load<ShopItemDef>("data/ShopItemDef");
            DialogController dc = canvas.gameObject.AddComponent<DialogController>();
            dc.dialogs = dialogs;
            dc.dialogParent = root;
            GuideController guide = canvas.gameObject.AddComponent<GuideController>();
            guide._canvas = canvas;
            guide.GuideLayerPrefab = GuideLayerPrefab();
            // AddPrefabs attaches Prefabs to this same canvas object, so the controllers and
            // Prefabs share one GameObject.
            AddPrefabs(canvas.gameObject);

            // Top bar.
            Ui.Button("PauseButton", root, "暂停", -310, 580, gc, "OnPauseClick", 80, 80);
            gc.levelText = Ui.Text("LevelText", root, "", -170, 580, 180, 60);
            // The clock node spans x -60 to 140. Its image and the three digit texts, minute, tens
            // and units, run left to right inside it.
            Clock clock = Ui.Node("Clock", root, 40, 580, 200, 80).AddComponent<Clock>();
            clock.clockImage = Ui.Image("ClockImage", clock.transform, "clock", -70, 0, 60, 60, false);
            clock.timeTexts = new[]
            {
                Ui.Text("Minute", clock.transform, "0", -20, 0, 36, 60),
                Ui.Text("Tens", clock.transform, "0", 20, 0, 36, 60),
                Ui.Text("Units", clock.transform, "0", 56, 0, 36, 60),
            };
            gc._clock = clock;
            GameObject gold = Scenes.GoldLabel(root, 250, 580);
            GoldBalance goldBalance = gold.AddComponent<GoldBalance>();
            // The lookup depends on Scenes.GoldLabel creating a child named GoldImage. If it does
            // not, Transform.Find returns null and the GetComponent call throws.
            goldBalance.goldImage = gold.transform.Find("GoldImage").GetComponent<Image>();
            gc.goldBalance = goldBalance;

            // Quest bar.
            gc.questText = Ui.Text("QuestText", root, "", -80, 470, 300, 60);
            gc.questText.gameObject.tag = "QuestTagText";
            gc.questCountText = Ui.Text("QuestCountText", root, "", 150, 470, 140, 60);

            TouchHint touchHint = Ui.Node("TouchHint", root, 0, 380, 400, 50).AddComponent<TouchHint>();
            // The CanvasGroup gives TouchHint an alpha to work with. Host.Walk skips any object
            // whose group alpha is 0 or less, so a faded-out hint disappears from show.
            touchHint.canvasGroup = touchHint.gameObject.AddComponent<CanvasGroup>();
            touchHint.hintText = Ui.Text("HintText", touchHint.transform, "", 0, 0, 400, 50);
            gc.touchHint = touchHint;

            // The rubbish area, with one template item that CreateLevel removes. Its grid of 6 columns and
            // 5 rows holds the largest level's 30 items.
            GameObject area = Ui.Node("RubbishContainer", root, 0, 60, 660, 560);
            GridLayoutGroup grid = area.AddComponent<GridLayoutGroup>();
            grid.cellSize = new Vector2(100, 100);
            grid.spacing = new Vector2(8, 8);
            RubbishContainer container = area.AddComponent<RubbishContainer>();
            container.canvasGroup = area.AddComponent<CanvasGroup>();
            container._canvas = canvas;
            container._ease = Ease.OutQuad;
            // The template is 110x110, but a GridLayoutGroup sizes its children to cellSize, so
            // inside the grid it becomes 100x100.
            Ui.Image("RubbishItem", area.transform, "item", 0, 0, 110, 110).gameObject.AddComponent<RubbishItem>();
            gc.rubbishContainer = container;

            // The two item buttons sit at x -100 and 100 on the row at y -300.
            gc._items = new[] { ItemButton(root, "EyeItem", "放大镜", "eye", ItemType.EYE, -100), ItemButton(root, "TimeItem", "时间沙漏", "time", ItemType.TIME, 100) };

            // The bins, left to right on screen; trashCans is indexed by RubbishType value.
            Transform bins = Ui.Node("TrashCans", root, 0, -500, 720, 160).transform;
            // Bin centres are 180 apart and each bin is 160 wide, leaving 20-unit gaps. The outer
            // edges reach ±350 within the 720-wide row.
            TrashCan recycling = Bin(bins, "RecyclingCan", "可回收物", RubbishType.RECYCLING, -270);
            TrashCan dry = Bin(bins, "DryCan", "干垃圾", RubbishType.DRY, -90);
            TrashCan wet = Bin(bins, "WetCan", "湿垃圾", RubbishType.WET, 90);
            TrashCan injurant = Bin(bins, "InjurantCan", "有害垃圾", RubbishType.INJURANT, 270);
            gc.trashCans = new TrashCan[4];
            // Slots come from each bin's _type, not from screen order. This needs the four
            // RubbishType values to be distinct and within 0..3.
            foreach (TrashCan can in new[] { recycling, dry, wet, injurant }) gc.trashCans[(int)can._type] = can;
            Transform[] points = { recycling.transform, dry.transform, wet.transform, injurant.transform };
            // Unlike trashCans, the points keep screen order, left to right.
            gc.trachCanPoints = points;
            TrashCanGuide canGuide = Ui.Node("TrashCanGuide", root, 0, -500, 720, 160).AddComponent<TrashCanGuide>();
            canGuide.points = points;
            // The TrashCanGuide matches the bins' row. Its hand sits at y 95, just above the bins'
            // top edge at 80.
            canGuide.guideHand = Ui.Image("GuideHand", canGuide.transform, "hand", 0, 95, 70, 70, false).gameObject;
            gc.trashCanGuide = canGuide;

            // Above the play area, below the dialogs (which open as the canvas's last children).
            Image screen = Ui.Blocker("ProtectiveScreen", root);
            screen.color = new Color(0, 0, 0, 0);
            gc.protectiveScreen = screen.gameObject;

            new GameObject("ParticleFactory").AddComponent<PE2D.ParticleFactory>();
        }

        private static Item ItemButton(Transform root, string name, string label, string sprite, ItemType type, float x)
        {
            // The button is built without a listener. OnItemClick is added at the end, once the
            // Item component exists to receive it.
            Button button = Ui.Button(name, root, label, x, -300, null, null, 120, 120);
            button.GetComponent<Image>().sprite = Sprite.CreatePlaceholder(sprite, 120, 120);
            Item item = button.gameObject.AddComponent<Item>();
            item.itemType = type;
            // A 50x40 count at (45, -45) sits in the lower-right corner of the 120x120 button.
            item.countText = Ui.Text("Count", button.transform, "0", 45, -45, 50, 40);
            button.onClick.AddPersistentListener(item, "OnItemClick");
            return item;
        }

        private static TrashCan Bin(Transform parent, string name, string label, RubbishType type, float x)
        {
            Toggle toggle = Ui.Toggle(name, parent, label, x, 0, 160, 160);
            // The sprite name comes from the lowercase type, for example RubbishType.DRY gives
            // "bin_dry".
            toggle.GetComponent<Image>().sprite = Sprite.CreatePlaceholder("bin_" + type.ToString().ToLowerInvariant(), 160, 160);
            // Bins start off, which Host.Show prints as "(off)", and a tap flips them.
            toggle.isOn = false;
            TrashCan can = toggle.gameObject.AddComponent<TrashCan>();
            can._type = type;
            // The collision area is the toggle's own RectTransform, so it matches the 160x160 bin.
            can.collisionRect = (RectTransform)toggle.transform;
            return can;
        }

        // Prefabs is internal to the game's assembly, which lets the start see it.
        private static void AddPrefabs(GameObject go)
        {
            // The Prefabs component sits on the live canvas, while the objects it refers to are
            // built inside the prefab scope below.
            Prefabs prefabs = go.AddComponent<Prefabs>();
            using (Engine.BuildPrefab())
            {
                RubbishItem rubbishItem = Ui.Image("RubbishItem", null, "item", 0, 0, 110, 110).gameObject.AddComponent<RubbishItem>();
                prefabs.rubbishItem = rubbishItem;

                Image hintBack = Ui.Image("QuestHint", null, "hint", 0, 0, 600, 160, false);
                QuestHint questHint = hintBack.gameObject.AddComponent<QuestHint>();
                questHint.hintText = Ui.Text("HintText", hintBack.transform, "", 0, 0, 560, 120);
                DOTweenAnimation anim = hintBack.gameObject.AddComponent<DOTweenAnimation>();
                anim.duration = 0.5f;
                // After the 0.5-second tween the animation calls QuestHint.OnTweenComplete.
                anim.onComplete.AddPersistentListener(questHint, "OnTweenComplete");
                prefabs.questHint = questHint;

                prefabs.flyEffect = Ui.Image("FlyEffect", null, "gold", 0, 0, 60, 60, false).gameObject.AddComponent<FlyEffect>();
                // Both floating texts share one builder and differ only in width, 200 and 500.
                prefabs.floatingText = Floating("FloatingText", 200);
                prefabs.sortDescText = Floating("SortDescText", 500);

                Text sinkText = Ui.Text("SinkText", null, "", 0, 0, 200, 60);
                SinkEffect sink = sinkText.gameObject.AddComponent<SinkEffect>();
                sink._text = sinkText;
                prefabs.sinkText = sink;

                WrongHint wrong = Ui.Node("WrongHint", null, 0, 0, 200, 120).AddComponent<WrongHint>();
                wrong.wrongImage = Ui.Image("WrongImage", wrong.transform, "wrong", 0, 0, 80, 80, false);
                wrong.hintText = Ui.Text("HintText", wrong.transform, "", 0, 50, 200, 50);
                prefabs.wrongHint = wrong;

                GoldBonusHint bonus = Ui.Node("GoldBonusHint", null, 0, 0, 160, 60).AddComponent<GoldBonusHint>();
                bonus.goldImage = Ui.Image("GoldImage", bonus.transform, "gold", -40, 0, 40, 40, false);
                bonus.amountText = Ui.Text("AmountText", bonus.transform, "", 30, 0, 100, 50);
                prefabs.goldBonusHint = bonus;

                ClockWarning warning = Ui.Node("ClockWarning", null, 0, 0, 300, 60).AddComponent<ClockWarning>();
                warning.msgText = Ui.Text("MsgText", warning.transform, "", 0, 0, 300, 60);
                prefabs.clockWarning = warning;

                AddTimeEffect addTime = Ui.Node("AddTimeEffect", null, 0, 0, 300, 80).AddComponent<AddTimeEffect>();
                addTime.hintText = Ui.Text("HintText", addTime.transform, "", 0, 0, 300, 80);
                addTime.color = new Color(1, 0.9f, 0.3f);
                prefabs.addTimeEffect = addTime;

                // The skill effect is its own camera canvas at sorting order 50, not a child of
                // the game canvas.
                Canvas effectCanvas = Ui.Canvas("SkillStartEffect", RenderMode.ScreenSpaceCamera, 50);
                SkillStartEffect skillStart = effectCanvas.gameObject.AddComponent<SkillStartEffect>();
                GameObject vision = Ui.Stretch("Vision", effectCanvas.transform);
                Image visionImage = vision.AddComponent<Image>();
                visionImage.sprite = Sprite.CreatePlaceholder("waterfall", 720, 1280);
                visionImage.raycastTarget = false;
                VisionEffect visionEffect = vision.AddComponent<VisionEffect>();
                visionEffect.fx = vision.AddComponent<_2dxFX_Waterfall>();
                // The curve falls from 1 at time 0 to 0 at time 1.
                visionEffect.anm = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
                skillStart.icon = Ui.Image("Icon", effectCanvas.transform, "icon", 0, 0, 100, 100, false);
                skillStart.skillNameText = Ui.Text("SkillNameText", effectCanvas.transform, "", 0, 110, 400, 80);
                prefabs.skillStartEffect = skillStart;
            }
        }

        private static FloatingEffect Floating(string name, float width)
        {
            Text text = Ui.Text(name, null, "", 0, 0, width, 60);
            FloatingEffect effect = text.gameObject.AddComponent<FloatingEffect>();
            effect._text = text;
            return effect;
        }

        // The guide overlay: nothing in it takes raycasts but its button, so it blocks no tap.
        private static GuideLayer GuideLayerPrefab()
        {
            using (Engine.BuildPrefab())
            {
                GameObject root = Ui.Stretch("GuideLayer", null);
                GuideLayer layer = root.AddComponent<GuideLayer>();
                // The dim layer fills the overlay but takes no raycasts, so Host.Blocker never
                // counts it and taps pass through to the game.
                Image dim = Ui.Stretch("Dim", root.transform).AddComponent<Image>();
                dim.color = new Color(0, 0, 0, 0.5f);
                dim.raycastTarget = false;
                layer.unmaskImage = Ui.Image("Unmask", root.transform, "unmask", 0, 0, 100, 100, false);
                layer.arrowImage = Ui.Image("Arrow", root.transform, "arrow", 0, 0, 60, 60, false);
                layer.hand = Ui.Image("Hand", root.transform, "hand", 0, 0, 80, 80, false).gameObject;
                Image box = Ui.Image("MessageBox", root.transform, "messagebox", 0, 0, 560, 100, false);
                Ui.Text("Text", box.transform, "", 0, 0, 540, 90);
                layer.messagebox = box.gameObject;
                // The button is stored on the layer as a GameObject and calls the layer's
                // OnGotButtonClick.
                layer.gotButton = Ui.Button("GotButton", root.transform, "知道了", 0, -200, layer, "OnGotButtonClick", 200, 80).gameObject;
                return layer;
            }
        }
    }
}
