/*
 * Each public method opens an Engine.BuildPrefab scope and builds one dialog. It returns the
 * dialog's BaseDialog subclass with its text, button and child references filled in.
 * GameSceneBuilder stores these in DialogController's array by DialogType. Root<T> makes the
 * shared skeleton and returns the panel through an out parameter, and each builder then places its
 * widgets as offsets from the panel's centre. RewardVideo and YesNo share the layout of the
 * private YesNo<T> and differ only in component type and root name. Handlers are named by strings,
 * so each string must match a method on the object passed beside it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // The dialog prefabs: each a root filling its parent, a full-screen blocking background, a panel,
    // and the BaseDialog subclass on the root; buttons call the dialog as calls set in the inspector.
    public static class Dialogs
    {
        /// <summary>
        /// The background is created before the panel, so the panel draws above it. Host.Blocker
        /// therefore finds the full-screen background above anything beneath the dialog, and
        /// refuses taps there. Widgets on the panel are drawn after the background, so they stay
        /// reachable.
        /// </summary>
        private static T Root<T>(string name, float w, float h, out Transform panel) where T : BaseDialog
        {
            GameObject root = Ui.Stretch(name, null);
            Ui.Blocker("Background", root.transform);
            panel = Ui.Image("Panel", root.transform, "panel", 0, 0, w, h, false).transform;
            return root.AddComponent<T>();
        }

        public static PauseDialog Pause()
        {
            using (Engine.BuildPrefab())
            {
                Transform p;
                PauseDialog d = Root<PauseDialog>("PauseDialog", 500, 520, out p);
                Ui.Text("Title", p, "暂停", 0, 200, 300, 60);
                // Continue uses the base Close method, while restart and back call handlers on
                // PauseDialog itself.
                Ui.Button("ContinueButton", p, "继续", 0, 80, d, "Close", 260, 80);
                Ui.Button("RestartButton", p, "重新开始", 0, -40, d, "OnRestartClick", 260, 80);
                Ui.Button("BackButton", p, "返回", 0, -160, d, "OnBackClick", 260, 80);
                return d;
            }
        }

        public static GameOverDialog GameOver()
        {
            using (Engine.BuildPrefab())
            {
                Transform p;
                GameOverDialog d = Root<GameOverDialog>("GameOverDialog", 600, 600, out p);
                d.titleText = Ui.Text("TitleText", p, "游戏结束", 0, 230, 300, 60);
                d.msgText = Ui.Text("MsgText", p, "时间到了！复活后可以继续当前关卡。", 0, 120, 520, 120);
                // LIFE marks which balance this ItemBalance shows. Its icon, label and count sit
                // at x -110, -10 and 100 across the 300-wide node, and the count starts as "0".
                ItemBalance life = Ui.Node("LifeBalance", p, 0, 20, 300, 60).AddComponent<ItemBalance>();
                life._type = ItemType.LIFE;
                Ui.Image("Icon", life.transform, "life", -110, 0, 50, 50, false);
                Ui.Text("Label", life.transform, "复活药水", -10, 0, 140, 50);
                life.text = Ui.Text("Count", life.transform, "0", 100, 0, 80, 50);
                d.btn1 = Ui.Button("Button1", p, "返回", -130, -180, d, "OnBackClick", 200, 80);
                d.btn2 = Ui.Button("Button2", p, "复活", 130, -180, d, "OnReviveClick", 200, 80);
                // On the 600x600 panel the half extents are 300. At x 230, y 250, the 100x70
                // button reaches x 280 and y 285, so it stays inside the top-right corner.
                d.closeButton = Ui.Button("CloseButton", p, "关闭", 230, 250, d, "Close", 100, 70).gameObject;
                return d;
            }
        }

        public static LevelClearDialog LevelClear()
        {
            using (Engine.BuildPrefab())
            {
                Transform p;
                LevelClearDialog d = Root<LevelClearDialog>("LevelClearDialog", 600, 700, out p);
                Ui.Text("Title", p, "过关", 0, 300, 300, 60);
                RatingBar bar = Ui.Node("RatingBar", p, 0, 180, 400, 120).AddComponent<RatingBar>();
                // Stars at x -120, 0 and 120, each 100 wide, leave 20 units between neighbours
                // inside the 400-wide bar.
                bar.stars = new[]
                {
                    Scenes.Star(bar.transform, "Star1", -120, 0, 100),
                    Scenes.Star(bar.transform, "Star2", 0, 0, 100),
                    Scenes.Star(bar.transform, "Star3", 120, 0, 100),
                };
                d.ratingBar = bar;
                Ui.Text("BonusLabel", p, "奖励金币", -70, 50, 160, 50);
                d.bonusText = Ui.Text("BonusText", p, "0", 70, 50, 120, 50);
                // The 500x300 node centred at y 150 spans y 0 to 300, covering the title and
                // rating bar. It is created after them, so it draws over them.
                ExplosionFlower flower = Ui.Node("ExplosionFlower", p, 0, 150, 500, 300).AddComponent<ExplosionFlower>();
                flower.textures = new[]
                {
                    Sprite.CreatePlaceholder("flower_red", 30, 30),
                    Sprite.CreatePlaceholder("flower_yellow", 30, 30),
                    Sprite.CreatePlaceholder("flower_pink", 30, 30),
                };
                Ui.Button("BackButton", p, "返回", -190, -250, d, "OnBackClick", 160, 80);
                Ui.Button("RestartButton", p, "重新开始", 0, -250, d, "OnRestartClick", 160, 80);
                Ui.Button("NextButton", p, "下一关", 190, -250, d, "OnNextClick", 160, 80);
                return d;
            }
        }

        public static ShopDialog Shop()
        {
            using (Engine.BuildPrefab())
            {
                Transform p;
                ShopDialog d = Root<ShopDialog>("ShopDialog", 640, 900, out p);
                Ui.Text("Title", p, "商店", -150, 400, 200, 60);
                Scenes.GoldLabel(p, 180, 400);
                // The same asset path is loaded for GameController. If the asset is absent,
                // Resources.Load returns null and the dialog gets no definitions.
                d.shopItemDef = Resources.Load<ShopItemDef>("data/ShopItemDef");
                d.shopItems = new ShopItem[3];
                for (int i = 0; i < 3; i++)
                {
                    // Rows sit at y 220, 0 and -220. Each is 200 tall, leaving 20-unit gaps, and
                    // the top row spans 120 to 320, below the title at 400.
                    ShopItem item = Ui.Image("ShopItem" + (i + 1), p, "shop_item", 0, 220 - 220 * i, 580, 200, false).gameObject.AddComponent<ShopItem>();
                    item.nameText = Ui.Text("NameText", item.transform, "", -150, 55, 240, 50);
                    item.amountText = Ui.Text("AmountText", item.transform, "", 60, 55, 100, 50);
                    item.descText = Ui.Text("DescText", item.transform, "", -60, 0, 420, 50);
                    item.priceText = Ui.Text("PriceText", item.transform, "", -150, -55, 240, 50);
                    // The buy button targets the ShopItem, not the dialog, so each row handles its
                    // own purchase.
                    Ui.Button("BuyButton", item.transform, "购买", 200, -50, item, "OnBuyClick", 140, 70);
                    d.shopItems[i] = item;
                }
                Ui.Button("CloseButton", p, "关闭", 0, -390, d, "Close", 200, 80);
                return d;
            }
        }

        public static SkillDialog Skill()
        {
            using (Engine.BuildPrefab())
            {
                Transform p;
                SkillDialog d = Root<SkillDialog>("SkillDialog", 640, 1000, out p);
                Ui.Text("Title", p, "技能", -150, 450, 200, 60);
                Scenes.GoldLabel(p, 180, 450);
                d.dataDef = Resources.Load<SkillDef>("data/SkillDef");
                d.items = new SkillItem[4];
                for (int i = 0; i < 4; i++)
                {
                    // Rows sit at y 300, 100, -100 and -300, each 180 tall with 20-unit gaps. The
                    // last row spans -390 to -210, above the close button at -450.
                    SkillItem item = Ui.Image("SkillItem" + (i + 1), p, "skill_item", 0, 300 - 200 * i, 580, 180, false).gameObject.AddComponent<SkillItem>();
                    item.nameText = Ui.Text("NameText", item.transform, "", -170, 50, 200, 50);
                    item.stars = new[]
                    {
                        Scenes.Star(item.transform, "Star1", 40, 50, 40),
                        Scenes.Star(item.transform, "Star2", 90, 50, 40),
                        Scenes.Star(item.transform, "Star3", 140, 50, 40),
                    };
                    item.descText = Ui.Text("DescText", item.transform, "", -60, 0, 440, 50);
                    item.priceText = Ui.Text("PriceText", item.transform, "", -170, -55, 200, 50);
                    // Unlike the shop's buy buttons, this one is kept on the item as buyBtn.
                    item.buyBtn = Ui.Button("BuyButton", item.transform, "购买", 200, -50, item, "OnBuyClick", 140, 60);
                    d.items[i] = item;
                }
                Ui.Button("CloseButton", p, "关闭", 0, -450, d, "Close", 200, 70);
                return d;
            }
        }

        public static RewardVideoDialog RewardVideo()
        {
            // YesNo<T> opens no scope of its own, so each caller wraps it in Engine.BuildPrefab,
            // as these two do.
            using (Engine.BuildPrefab()) return YesNo<RewardVideoDialog>("RewardVideoDialog");
        }

        public static CommonDialog YesNo()
        {
            using (Engine.BuildPrefab()) return YesNo<CommonDialog>("YesNoDialog");
        }

        /// <summary>
        /// Title and message are stored as GameObjects rather than Text, because YeNoDialog's
        /// fields take objects.
        /// </summary>
        private static T YesNo<T>(string name) where T : YeNoDialog
        {
            Transform p;
            T d = Root<T>(name, 560, 400, out p);
            d.title = Ui.Text("Title", p, "", 0, 130, 480, 60).gameObject;
            d.message = Ui.Text("Message", p, "", 0, 30, 480, 120).gameObject;
            Ui.Button("YesButton", p, "是", -120, -120, d, "OnYesClick", 180, 80);
            Ui.Button("NoButton", p, "否", 120, -120, d, "OnNoClick", 180, 80);
            return d;
        }

        public static TrashInfoDialog TrashInfo()
        {
            using (Engine.BuildPrefab())
            {
                Transform p;
                TrashInfoDialog d = Root<TrashInfoDialog>("TrashInfoDialog", 640, 900, out p);
                d.titleText = Ui.Text("TitleText", p, "", 0, 380, 400, 60);
                d.contentText = Ui.Text("ContentText", p, "", 0, 20, 560, 640);
                // Previous and next sit 220 units either side of the centred close button, all on
                // the row at y -380.
                d.prevBtn = Ui.Button("PrevButton", p, "‹", -220, -380, d, "OnPrevClick", 100, 80);
                d.nextBtn = Ui.Button("NextButton", p, "›", 220, -380, d, "OnNextClick", 100, 80);
                Ui.Button("CloseButton", p, "关闭", 0, -380, d, "Close", 200, 80);
                return d;
            }
        }
    }
}
