/*
 * Drives the title, test and setting scenes through simulated taps, frame steps and waits, then
 * checks shown text, saved data, sounds and log lines. Most tests seed saved state through Data
 * before Boot loads a scene, so that what the scene shows right after loading can be asserted.
 * After that, Tap, Wait and Engine.Step move the scene forward, and the assertions read component
 * fields, toasts and captured output. TitleJobBase holds the lookups shared by five test classes,
 * which are grouped by title display, dead-mode dialog, gold, settings and debug scenes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs J1–J9 (title screen) and J25–J26 (debug scenes), played through the start's own scenes.
public abstract class TitleJobBase : GameTest
{
    /// <summary>
    /// Collects the label text of every Toast found, so tests can check a message with Contains or
    /// Empty.
    /// </summary>
    protected static List<string> Toasts() => FindAll<Toast>().Select(t => t.text.text).ToList();

    /// <summary>
    /// Reads the Text on the same GameObject as each CurrencyBallance, one entry per gold display;
    /// the tests assert on all of them, so every display must refresh after a gold change.
    /// </summary>
    protected static List<string> GoldLabels() => FindAll<CurrencyBallance>().Select(c => c.GetComponent<Text>().text).ToList();

    // Inactive ones too.
    protected static GameObject Named(string name) =>
        Engine.roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).First(t => t.name == name).gameObject;

    /// <summary>
    /// QUEST maps to its own button label and every other mode maps to the SORT label.
    /// </summary>
    protected static string ModeButton(GameMode mode) => mode == GameMode.QUEST ? "任务模式" : "分类模式";
}

/// <summary>
/// Title checks that need no extra helpers: the first display, the drawer animation, and the alive
/// and dead branches of the mode buttons.
/// </summary>
public class TitleJobTests : TitleJobBase
{
    // J1
    [Fact]
    public void TitleShowsLevelsGoldGhostsBannerAnalyticsAndDrawer()
    {
        // Levels, the dead SORT flag and gold are set before Boot because the assertions below
        // read the scene as it first appears.
        Data.SetLevel(GameMode.QUEST, 3);
        Data.SetLevel(GameMode.SORT, 2);
        Data.SetDead(GameMode.SORT, true);
        Data.SetGold(120);
        Boot("TitleScene");

        Assert.Equal("任务模式：3关   分类模式：2关", Find<TitleController>().scoreText.text);
        Assert.Equal(new[] { "120" }, GoldLabels());
        // Ghost1 follows QUEST and Ghost2 follows SORT; only SORT was marked dead, so only Ghost2
        // is active.
        Assert.False(Named("Ghost1").activeInHierarchy);
        Assert.True(Named("Ghost2").activeInHierarchy);
        Assert.True(Named("banner").activeInHierarchy);
        Assert.Contains("TalkingData OnStart YOUR_TALKINGDATA_APP_ID Develop", logs);
        Assert.Contains("TalkingData OnEvent highest_level {QUEST=3, SORT=2}", logs);

        // The closed drawer's text cycles every 0.2 s.
        MyDrawer drawer = Find<MyDrawer>();
        Assert.NotNull(drawer);
        // Stores each distinct hideText value with the time it first appeared; entry 0 is the text
        // at boot, so every later entry marks a switch.
        var changes = new List<(float t, string s)> { (Time.time, drawer.hideText.text) };
        // Six entries span 1.0 s, so the 40 steps must advance simulated time at least that far.
        for (int i = 0; i < 40; i++)
        {
            Engine.Step();
            if (drawer.hideText.text != changes.Last().s) changes.Add((Time.time, drawer.hideText.text));
        }
        // The text has four states and wraps after three arrows, so entries five and six repeat
        // the first two.
        Assert.Equal(new[] { "最高成绩", "最高成绩 >", "最高成绩 >>", "最高成绩 >>>", "最高成绩", "最高成绩 >" },
            changes.Take(6).Select(c => c.s));
        // Switch i must land at 0.2·i s, to two decimals, in absolute Time.time, e.g. the return
        // to the bare label at 0.8 s; this relies on Time.time being near 0 at boot.
        for (int i = 1; i < 6; i++) Assert.Equal(0.2f * i, changes[i].t, 2);

        // A tap slides it open (its other text shows) and another closed.
        float x = drawer.transform.localPosition.x;
        // Each tap toggles the drawer, and 0.6 s is waited so the slide has finished before the
        // position is read.
        Tap(drawer.gameObject);
        Wait(0.6f);
        Assert.True(drawer.showText.gameObject.activeInHierarchy);
        Assert.False(drawer.hideText.gameObject.activeInHierarchy);
        // Opening moves it 150 units left in local space, within one decimal; closing brings it
        // back to the recorded x.
        Assert.Equal(x - 150, drawer.transform.localPosition.x, 1);
        Tap(drawer.gameObject);
        Wait(0.6f);
        Assert.False(drawer.showText.gameObject.activeInHierarchy);
        Assert.True(drawer.hideText.gameObject.activeInHierarchy);
        Assert.Equal(x, drawer.transform.localPosition.x, 1);
    }

    // J1: a fresh install — no drawer, no ghosts; both dead — both ghosts.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TitleDrawerNeedsAHighestLevelAndGhostsFollowDeadModes(bool bothDead)
    {
        // Both modes get the same flag, so the two cases are neither dead and both dead; levels
        // stay unset and read as 0.
        Data.SetDead(GameMode.QUEST, bothDead);
        Data.SetDead(GameMode.SORT, bothDead);
        Boot("TitleScene");
        Wait(0.5f);

        Assert.Equal("任务模式：0关   分类模式：0关", Find<TitleController>().scoreText.text);
        // With no stored level the whole Drawer object stays inactive, and its label is absent
        // from the screen text.
        Assert.False(Named("Drawer").activeInHierarchy);
        Assert.DoesNotContain("最高成绩", Screen());
        Assert.Equal(bothDead, Named("Ghost1").activeInHierarchy);
        Assert.Equal(bothDead, Named("Ghost2").activeInHierarchy);
    }

    // J2, J3: alive → GameScene in that mode at stored level + 1 (a fresh install: level 1).
    [Theory]
    [InlineData(GameMode.QUEST, 0)]
    [InlineData(GameMode.QUEST, 4)]
    [InlineData(GameMode.SORT, 0)]
    [InlineData(GameMode.SORT, 4)]
    public void AliveModeStartsGameSceneAtTheNextLevel(GameMode mode, int stored)
    {
        // Stored 0 leaves the level unset, like a fresh install, and expects level 1; stored 4
        // expects level 5.
        if (stored > 0) Data.SetLevel(mode, stored);
        Boot("TitleScene");
        Tap(ModeButton(mode));
        Wait(2);

        Assert.Equal("GameScene", Engine.sceneName);
        Assert.Equal(mode, GameState.curMode);
        Assert.Equal(stored + 1, GameState.curLevel);
        GameController game = Find<GameController>();
        Assert.Equal((stored + 1).ToString(), game.levelText.text);
        // The quest text is read five seconds later; SORT must show one fixed text, QUEST any one
        // of four category names.
        Wait(5);
        if (mode == GameMode.SORT) Assert.Equal("分类全部垃圾", game.questText.text);
        else Assert.Contains(game.questText.text, new[] { "可回收物", "有害垃圾", "湿垃圾", "干垃圾" });
    }

    // J2, J3: dead → the GameOver dialog in its title form, the title stays.
    [Theory]
    [InlineData(GameMode.QUEST)]
    [InlineData(GameMode.SORT)]
    public void DeadModeShowsTheTitleGameOverDialog(GameMode mode)
    {
        Data.SetDead(mode, true);
        Boot("TitleScene");
        Tap(ModeButton(mode));
        Wait(2);

        // A dead mode keeps TitleScene loaded but still records the tapped mode in curMode.
        Assert.Equal("TitleScene", Engine.sceneName);
        Assert.Equal(mode, GameState.curMode);
        GameOverDialog d = Find<GameOverDialog>();
        Assert.NotNull(d);
        Assert.Equal("继续游戏", d.titleText.text);
        Assert.Equal("当前为死亡状态，如果要继续关卡进度，请点击复活。", d.msgText.text);
        Assert.Equal("重置游戏", d.btn1.GetComponentInChildren<Text>().text);
        Assert.True(d.closeButton.activeInHierarchy);
        // The title form of the dialog must not play the Timeup sound.
        Assert.DoesNotContain("♪ Timeup", Sounds());
    }
}

/// <summary>
/// Revive and reset flows of the dialog that opens when a dead mode's button is tapped.
/// </summary>
public class TitleJobDeadModeTests : TitleJobBase
{
    /// <summary>
    /// Sets the mode to level 5, dead, with a level memo of 30 s remaining and the given potion
    /// count, then boots and taps the mode button; the tests then act mainly by tapping labels.
    /// </summary>
    private GameOverDialog OpenDead(GameMode mode, int potions)
    {
        Data.SetLevel(mode, 5);
        Data.SetDead(mode, true);
        Data.SetLevelMemo(mode, new LevelMemo { timeRemaining = 30 });
        Data.SetItemCount(ItemType.LIFE, potions);
        Boot("TitleScene");
        Tap(ModeButton(mode));
        return Find<GameOverDialog>();
    }

    /// <summary>
    /// Same ghost-to-mode pairing as in the title tests.
    /// </summary>
    private static string Ghost(GameMode mode) { return mode == GameMode.QUEST ? "Ghost1" : "Ghost2"; }

    // J4: 复活 with a potion.
    [Theory]
    [InlineData(GameMode.QUEST)]
    [InlineData(GameMode.SORT)]
    public void ReviveWithAPotion(GameMode mode)
    {
        // Two potions: reviving spends one and leaves 1.
        OpenDead(mode, 2);
        Assert.True(Named(Ghost(mode)).activeInHierarchy);
        Tap("复活");

        Assert.Equal(1, Data.GetItemCount(ItemType.LIFE));
        Assert.False(Data.IsDead(mode));
        Assert.Contains("复活成功。", Toasts());
        // A successful revive clears the ghost and the dialog without leaving the title scene.
        Assert.False(Named(Ghost(mode)).activeInHierarchy);
        Assert.Null(Find<GameOverDialog>());
        Assert.Equal("TitleScene", Engine.sceneName);
    }

    // J4: 复活 without a potion.
    [Fact]
    public void ReviveWithoutPotionOpensTheShop()
    {
        OpenDead(GameMode.QUEST, 0);
        Tap("复活");

        Assert.NotNull(Find<ShopDialog>());
        Assert.Contains("复活药水不足，请购买！", Toasts());
        // A revive that fails leaves the dead flag and the ghost as they were.
        Assert.True(Data.IsDead(GameMode.QUEST));
        Assert.True(Named("Ghost1").activeInHierarchy);
    }

    // J4: 重置游戏 → confirm → Yes resets, No changes nothing.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ResetGameAsksAndResetsOnYes(bool yes)
    {
        // Potions do not matter for reset, so zero are given.
        OpenDead(GameMode.SORT, 0);
        Tap("重置游戏");
        CommonDialog confirm = Find<CommonDialog>();
        Assert.Equal("重置游戏后将从第1关开始，确定要重置吗？", confirm.message.GetComponent<Text>().text);
        Tap(yes ? "是" : "否");

        Assert.Null(Find<CommonDialog>());
        if (yes)
        {
            // Yes clears the level to 0, the dead flag and the seeded memo, and closes both
            // dialogs.
            Assert.Equal(0, Data.GetLevel(GameMode.SORT));
            Assert.False(Data.IsDead(GameMode.SORT));
            Assert.Null(Data.GetLevelMemo(GameMode.SORT));
            Assert.Contains("关卡进度已重置。", Toasts());
            Assert.False(Named("Ghost2").activeInHierarchy);
            Assert.Null(Find<GameOverDialog>());
        }
        else
        {
            // No keeps level 5, the flag, the memo and the GameOver dialog, and shows no toast.
            Assert.Equal(5, Data.GetLevel(GameMode.SORT));
            Assert.True(Data.IsDead(GameMode.SORT));
            Assert.NotNull(Data.GetLevelMemo(GameMode.SORT));
            Assert.Empty(Toasts());
            Assert.True(Named("Ghost2").activeInHierarchy);
            Assert.NotNull(Find<GameOverDialog>());
        }
    }
}

/// <summary>
/// Gold sources and sinks: reward videos, skill upgrades and shop purchases, with every gold
/// display checked after each change.
/// </summary>
public class TitleJobGoldTests : TitleJobBase
{
    // J5: 宝箱 (pulsing) and 免费金币 → the simulated video → +50 two seconds later.
    [Fact]
    public void ChestAndFreeCoinGiveFiftyGoldAfterTheVideo()
    {
        Data.SetGold(10);
        Boot("TitleScene");
        GameObject chest = Tappable("宝箱");
        float maxScale = 0;
        // Only the peak x scale over 45 frames is kept, so any pulse that exceeds 1.05 once
        // passes.
        for (int i = 0; i < 45; i++) { Engine.Step(); maxScale = Mathf.Max(maxScale, chest.transform.localScale.x); }
        Assert.True(maxScale > 1.05f, "the chest does not pulse");

        Tap(chest);
        Assert.Contains("激励视频播放中(模拟广告)...", Toasts());
        Assert.Contains("TalkingData OnEvent chest_click {click=1}", logs);
        // Gold arrives two seconds after the tap: at 1.5 s it is still 10, and at 2.2 s it is 10 +
        // 50 = 60.
        Wait(1.5f);
        Assert.Equal(10, Data.GetGold());
        Wait(0.7f);
        Assert.Equal(60, Data.GetGold());
        Assert.All(GoldLabels(), g => Assert.Equal("60", g));
        // Single demands exactly one reward log line so far, so the chest reward must log once.
        Assert.Single(logs, "TalkingData OnEvent reward_video_watch {rewardVideoWatched=1}");

        Tap("免费金币");
        Assert.Contains("TalkingData OnEvent free_coin {action=click}", logs);
        // 2.2 s covers the two-second delay: gold becomes 60 + 50 = 110, and the reward log count
        // reaches 2.
        Wait(2.2f);
        Assert.Equal(110, Data.GetGold());
        Assert.All(GoldLabels(), g => Assert.Equal("110", g));
        Assert.Equal(2, logs.Count(l => l == "TalkingData OnEvent reward_video_watch {rewardVideoWatched=1}"));
    }

    // J6: the four skills, then buying with enough gold, and at max.
    [Fact]
    public void SkillDialogShowsSkillsAndUpgrades()
    {
        // 1000 gold covers the 300 upgrade; levels 1, 3 and 2 give the rows different states:
        // unbought, upgradable and maxed.
        Data.SetGold(1000);
        Data.SetSkillLevel(SkillType.FindItemGold, 1);
        Data.SetSkillLevel(SkillType.ClearBonus, 3);
        Data.SetSkillLevel(SkillType.TimeReduce, 2);
        Boot("TitleScene");
        Tap("技能");
        SkillItem[] items = Find<SkillDialog>().items;

        // Each row is name, description, price, lit-star count and button label, in the dialog's
        // item order; a maxed skill shows price 0.
        string[][] expected =
        {
            new[] { "时间延长", "关卡开始时增加时间", "100", "0", "购买" },
            new[] { "寻宝达人", "每找到一个垃圾额外获得1金币", "300", "1", "升级" },
            new[] { "通关奖励", "通关奖励金币增加30%", "0", "3", "已满级" },
            new[] { "冷静应对", "答错时少扣2秒", "600", "2", "升级" },
        };
        for (int i = 0; i < 4; i++)
        {
            SkillItem s = items[i];
            Assert.Equal(expected[i], new[] { s.nameText.text, s.descText.text, s.priceText.text,
                s.stars.Count(st => st.imageH.gameObject.activeInHierarchy).ToString(), s.buyBtn.GetComponentInChildren<Text>().text });
        }

        // Upgrading FindItemGold from 1 to 2 costs 300 (1000 − 300 = 700); the row then shows the
        // next price 600 and a bonus of 2.
        Tap(items[1].buyBtn.gameObject);
        Assert.Equal(700, Data.GetGold());
        Assert.Equal(2, Data.GetSkillLevel(SkillType.FindItemGold));
        Assert.Contains("♪ Coin", Sounds());
        Assert.Contains("升级成功", Toasts());
        Assert.Contains("TalkingData OnEvent skill_upgrade {upgrade=1}", logs);
        Assert.Equal("每找到一个垃圾额外获得2金币", items[1].descText.text);
        Assert.Equal("600", items[1].priceText.text);
        Assert.All(GoldLabels(), g => Assert.Equal("700", g));

        // Tapping a maxed skill changes neither gold nor level and only shows a toast.
        Tap(items[2].buyBtn.gameObject);
        Assert.Contains("已经是最大等级！", Toasts());
        Assert.Equal(700, Data.GetGold());
        Assert.Equal(3, Data.GetSkillLevel(SkillType.ClearBonus));
    }

    // J6: short of gold → the reward-video dialog, nothing bought.
    [Fact]
    public void SkillShortOfGoldOffersTheRewardVideo()
    {
        // 50 gold is below the 100 price of row 0, whose skill is AddInitTime at level 0.
        Data.SetGold(50);
        Boot("TitleScene");
        Tap("技能");
        Tap(Find<SkillDialog>().items[0].buyBtn.gameObject);

        Assert.NotNull(Find<RewardVideoDialog>());
        Assert.Equal(50, Data.GetGold());
        Assert.Equal(0, Data.GetSkillLevel(SkillType.AddInitTime));
    }

    // J7: the three items, and buying one.
    [Fact]
    public void ShopDialogShowsItemsAndSells()
    {
        Data.SetGold(500);
        // amountText is the pack size, not the owned count: with one hourglass owned, the x3 pack
        // at 80 leaves 500 − 80 = 420 gold and 1 + 3 = 4 hourglasses.
        Data.SetItemCount(ItemType.TIME, 1);
        Boot("TitleScene");
        Tap("商店");
        ShopItem[] items = Find<ShopDialog>().shopItems;

        string[][] expected =
        {
            new[] { "放大镜", "自动找到下一个目标垃圾", "50", "x3" },
            new[] { "时间沙漏", "关卡时间+30秒", "80", "x3" },
            new[] { "复活药水", "失败后复活，继续当前关卡", "200", "x1" },
        };
        for (int i = 0; i < 3; i++)
            Assert.Equal(expected[i], new[] { items[i].nameText.text, items[i].descText.text, items[i].priceText.text, items[i].amountText.text });

        // Each shop item's buy button is found by its child name BuyButton.
        Tap(items[1].transform.Find("BuyButton").gameObject);
        Assert.Equal(420, Data.GetGold());
        Assert.Equal(4, Data.GetItemCount(ItemType.TIME));
        Assert.Contains("♪ Coin", Sounds());
        Assert.Contains("购买成功", Toasts());
        Assert.All(GoldLabels(), g => Assert.Equal("420", g));
    }

    // J7: short of gold → "免费金币": Yes → +50 two seconds later; No → closes.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ShopShortOfGoldOffersFreeGold(bool yes)
    {
        // 10 gold is short of the 200 potion price, so buying opens the free-gold offer instead.
        Data.SetGold(10);
        Boot("TitleScene");
        Tap("商店");
        Tap(Find<ShopDialog>().shopItems[2].transform.Find("BuyButton").gameObject);
        RewardVideoDialog offer = Find<RewardVideoDialog>();
        Assert.Equal("免费金币", offer.title.GetComponent<Text>().text);
        Assert.Equal("看广告免费领取50金币奖励", offer.message.GetComponent<Text>().text);
        Assert.Equal(0, Data.GetItemCount(ItemType.LIFE));

        Tap(yes ? "是" : "否");
        // Either answer closes only the offer; the shop stays open.
        Assert.Null(Find<RewardVideoDialog>());
        Assert.NotNull(Find<ShopDialog>());
        Assert.Equal(yes, Toasts().Contains("激励视频播放中(模拟广告)..."));
        // After 2.2 s, Yes has added 50 (10 → 60) and No leaves 10.
        Wait(2.2f);
        Assert.Equal(yes ? 60 : 10, Data.GetGold());
        Assert.All(GoldLabels(), g => Assert.Equal(yes ? "60" : "10", g));
    }
}

/// <summary>
/// Sound and music toggles, their persistence across runs, and the escape-to-quit dialog.
/// </summary>
public class TitleJobSettingsTests : TitleJobBase
{
    // J8: sound off → no effect sound; music off → the loop stops; both kept across runs.
    [Fact]
    public void SoundAndMusicTogglesSilenceAndPersist()
    {
        // 500 gold pays for the purchase used to check that no sound plays.
        Data.SetGold(500);
        Boot("TitleScene");
        Assert.Contains("♪ bgm", Sounds());
        Assert.True(Tappable("SoundToggle").GetComponent<Toggle>().isOn);

        Tap("MusicToggle");
        Assert.Contains("♪ bgm stop", Sounds());
        Tap("SoundToggle");
        // Clears the captured output so the sound check after the purchase sees only new lines.
        output.GetStringBuilder().Clear();
        Tap("商店");
        Tap(Find<ShopDialog>().shopItems[0].transform.Find("BuyButton").gameObject);
        // The magnifier count going from 0 to 3 shows that the purchase ran even though no sound
        // played.
        Assert.Equal(3, Data.GetItemCount(ItemType.EYE));
        Assert.DoesNotContain("♪", Sounds());

        // A new run with the same PERSISTENT_DATA_PATH.
        Engine.Reset();
        // Engine.Reset and ForgetData start a fresh run, so both toggles must come back off from
        // what was saved.
        ForgetData();
        output.GetStringBuilder().Clear();
        Boot("TitleScene");
        Wait(0.5f);
        Assert.False(Tappable("SoundToggle").GetComponent<Toggle>().isOn);
        Assert.False(Tappable("MusicToggle").GetComponent<Toggle>().isOn);
        Tap("免费金币");
        Assert.DoesNotContain("♪", Sounds());

        // Switched on again, both come back.
        Tap("MusicToggle");
        Tap("SoundToggle");
        // With both toggles back on, the free-gold tap must log bgm and the Default effect again.
        Tap("免费金币");
        Assert.Contains("♪ bgm", Sounds());
        Assert.Contains("♪ Default", Sounds());
    }

    // J9: escape → "退出": Yes saves and ends; No stays.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EscapeAsksToQuit(bool yes)
    {
        // Gold is set after Boot, so 77 reaches disk only if quitting saves it.
        Boot("TitleScene");
        Data.SetGold(77);
        host.Execute("key escape");
        CommonDialog d = Find<CommonDialog>();
        Assert.Equal("退出", d.title.GetComponent<Text>().text);
        Assert.Equal("确定要退出游戏吗？", d.message.GetComponent<Text>().text);
        // Every data*.json file under PERSISTENT_DATA_PATH is kept by its bytes, so a save shows
        // up as a changed file count or changed contents.
        string path = System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        var before = Directory.GetFiles(path, "data*.json").ToDictionary(f => f, File.ReadAllBytes);

        Tap(yes ? "是" : "否");
        Assert.Equal(yes, Engine.quitRequested);
        Assert.Null(Find<CommonDialog>());
        var after = Directory.GetFiles(path, "data*.json").ToDictionary(f => f, File.ReadAllBytes);
        // The count check runs first and short-circuits, so before[kv.Key] is read only when the
        // counts match.
        bool written = after.Count != before.Count || after.Any(kv => !before[kv.Key].SequenceEqual(kv.Value));
        Assert.Equal(yes, written);
        if (yes)
        {
            // Dropping cached data and reading 77 again shows that the Yes path saved gold.
            ForgetData();
            Assert.Equal(77, Data.GetGold());
        }
        else
        {
            Wait(0.5f);
            Assert.Equal("TitleScene", Engine.sceneName);
        }
    }
}

/// <summary>
/// Debug scenes: TestScene counters, trail, particles and scene buttons, and the SettingScene drag
/// test.
/// </summary>
public class TitleJobDebugSceneTests : TitleJobBase
{
    // J25: the counts from the rubbish data, the moving trail sprite, the particle burst.
    [Fact]
    public void TestSceneShowsCountsTrailAndParticles()
    {
        Boot("TestScene");
        // Expected counts are taken from the RubbishDef resource, counted by each Type string,
        // rather than written as fixed numbers.
        RubbishDefData[] defs = Resources.Load<RubbishDef>("data/RubbishDef").dataArray;
        System.Func<string, int> n = t => defs.Count(d => d.Type == t);
        Text[] texts = Find<TestController>().rubbishTexts;
        Assert.Equal(new[]
        {
            "可回收垃圾条数: " + n("RECYCLING"), "干垃圾条数: " + n("DRY"),
            "湿垃圾条数: " + n("WET"), "有害垃圾条数: " + n("INJURANT"),
        }, texts.Select(t => t.text));

        Transform trail = Find<TestController>().trailSprite;
        var seen = new HashSet<Vector3>();
        // More than 10 distinct positions in 20 frames shows the trail moves on most frames.
        for (int i = 0; i < 20; i++) { Engine.Step(); seen.Add(trail.position); }
        Assert.True(seen.Count > 10, "the trail sprite does not move");

        // One tap must spawn exactly 200 particles and print that count on screen.
        Tap("粒子");
        Assert.Equal(200, PE2D.ParticleFactory.instance.ParticleCount);
        Assert.Contains("particles: 200", Screen());
    }

    // J25: ButtonStartGame starts its level and mode; ButtonGotoScene goes back to the title.
    [Fact]
    public void TestSceneButtonsChangeScenes()
    {
        Boot("TestScene");
        Tap("开始任务模式第1关");
        Wait(2);
        Assert.Equal("GameScene", Engine.sceneName);
        Assert.Equal(GameMode.QUEST, GameState.curMode);
        Assert.Equal(1, GameState.curLevel);
        Assert.Equal("1", Find<GameController>().levelText.text);

        // TestScene is booted again to test the second button.
        Boot("TestScene");
        Tap("返回标题");
        Wait(2);
        Assert.Equal("TitleScene", Engine.sceneName);
        Assert.NotNull(Find<TitleController>());
    }

    // J26: drag the box onto the other → red while overlapping, white apart; release → it snaps back.
    [Fact]
    public void SettingSceneDragColorsTheOtherBox()
    {
        Boot("SettingScene");
        GameObject box1 = Tappable("Box1"), box2 = Tappable("Box2");
        Image image2 = box2.GetComponent<Image>();
        Vector3 origin = box1.transform.position;

        // Press, Move and Release simulate one drag; the other box is red while the pointer is
        // over it and white once it is over the back button.
        host.Press(box1);
        host.Move(box2);
        Assert.Equal(Color.red, image2.color);
        host.Move(Tappable("返回标题"));
        Assert.Equal(Color.white, image2.color);
        host.Move(box2);
        Assert.Equal(Color.red, image2.color);
        host.Release();
        // Release snaps box1 back to where it started, and passing over the back button during the
        // drag does not leave the scene.
        Assert.Equal(origin, box1.transform.position);
        Assert.Equal("SettingScene", Engine.sceneName);
    }
}
