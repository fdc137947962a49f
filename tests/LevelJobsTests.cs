/*
 * Plays quest- and sort-mode levels from the title on the simulated engine, one test class per
 * job. Each test checks the clock, the quest counters, gold and level saves, the sounds written to
 * output, the Debug log lines and what the screen shows. The tests drive time through the shared
 * helpers, which step engine frames until a condition holds or a budget runs out. Play marks every
 * guide as seen before booting and then waits for input to open. ClearQuestLevel reads each
 * quest's type from its text and taps matching items until a new clear log line appears. GameTest
 * gives each test fresh saves and an empty engine, so no state carries over between tests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs J10–J17: a level played through the start's GameScene, from the title.
public abstract class LevelJobGame : GameTest
{
    // Level 1 of quest mode pads its two 有害垃圾 with three items of random types, which can all be 有害垃圾
    // too (1 in 64); a fixed seed keeps a wrong answer on the board. Targets are still read from the items.
    protected LevelJobGame() { UnityEngine.Random.InitState(7); }

    protected static Clock Clock { get { return Find<Clock>(); } }
    protected static int Left { get { return Clock.GetRemainingTime(); } }
    /// <summary>
    /// Joins the clock's digit texts with spaces: a full minute reads "1 0 0", and 58 seconds left
    /// reads "0 5 8".
    /// </summary>
    protected static string ClockText { get { return string.Join(" ", Clock.timeTexts.Select(t => t.text)); } }
    protected static RubbishItem[] Items { get { return FindAll<RubbishItem>(); } }
    /// <summary>
    /// Input counts as open while GameController's protectiveScreen is inactive; an active one
    /// means the level is not yet taking taps.
    /// </summary>
    protected static bool InputOpen { get { return !Game.protectiveScreen.activeSelf; } }

    protected static RubbishItem Item(RubbishType type, bool ofType = true)
    {
        // Picks the first unsorted item whose type is the given one (ofType true) or is not
        // (false); First throws when none is left, which fails the test.
        return Items.First(i => !i.isSorted && (i._type == type) == ofType);
    }

    // Steps frames until the condition holds, at most `seconds`; the result is the condition.
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        // The condition is checked before each step, so one that is already true costs no frames.
        // The budget allows about seconds / Engine.frameStep steps, and the final check also
        // counts a condition that turned true on the last step.
        for (float t = 0; t < seconds && !condition(); t += Engine.frameStep) Engine.Step();
        return condition();
    }

    // Starts a level with every guide already seen (set before booting), and waits for it to open to taps.
    protected void Play(GameMode mode, int storedLevel = 0)
    {
        NoGuides();
        StartLevel(mode, storedLevel);
        // StartLevel has already waited 6 seconds; this allows up to 5 more for input to open.
        Assert.True(WaitFor(() => InputOpen, 5), "the level never opened to taps");
    }

    // Waits from a tap of 任务模式 / 分类模式 (or a restart of `old`) until the new level opens to taps.
    protected static void WaitOpen(GameController old = null)
    {
        // First waits for a GameController other than `old` whose input is still closed, so the
        // old level's open input is not taken for the new one. Only then does it wait up to 10
        // seconds for input to open.
        Assert.True(WaitFor(() => Game != null && Game != old && !InputOpen, 3));
        Assert.True(WaitFor(() => InputOpen, 10), "the level never opened to taps");
    }

    protected static GameObject Child(Component root, string name)
    {
        // Passing true includes inactive children, so buttons hidden at the time are found too;
        // First throws when no child has the name.
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    protected static bool Shows<T>() where T : Component { return Find<T>() != null; }

    // The simulated interstitial blocks the screen: closed by its own button when it is there.
    protected void CloseAd()
    {
        DummyInterstitialAd ad = Find<DummyInterstitialAd>();
        // When no ad is shown the tap is skipped, but the 0.1-second wait and the check that no ad
        // remains still run.
        if (ad != null) Tap(Child(ad, "CloseButton"));
        Wait(0.1f);
        Assert.False(Shows<DummyInterstitialAd>());
    }

    // Answers each quest in turn; returns the time left in the frame the level is cleared.
    protected int ClearQuestLevel()
    {
        // Counts the clear lines logged so far, so that a clear from an earlier level in the same
        // test does not end the loop at once.
        int clears = logs.Count(l => l == "GameController-OnLevelClear()");
        Func<bool> cleared = () => logs.Count(l => l == "GameController-OnLevelClear()") > clears;
        while (!cleared())
        {
            string quest = Game.questText.text;
            // Maps the quest text back to its RubbishType through the game's own name lookup;
            // First throws when no type's name matches.
            RubbishType type = Enum.GetValues(typeof(RubbishType)).Cast<RubbishType>().First(t => Sister.Common.Util.RubbishType2Name(t) == quest);
            string[] count = Game.questCountText.text.Split('/');
            // Taps the number still missing: "0/2" gives two taps and "1/2" one. Item skips items
            // already sorted.
            for (int n = int.Parse(count[0]); n < int.Parse(count[1]); n++) Tap(Item(type).gameObject);
            // `&&` binds tighter than `||`. The wait ends on the clear, or on input reopening with
            // a different quest text, within 4 seconds.
            Assert.True(WaitFor(() => cleared() || InputOpen && Game.questText.text != quest, 4));
        }
        // Left is read straight after the clear, so later tests can check that the clock stopped
        // there.
        return Left;
    }

    protected void Drag(RubbishItem item, GameObject to)
    {
        host.Press(item.gameObject);
        // The item is pressed and moved but not released, so a test can look at the state mid-drag
        // before calling host.Release.
        host.Move(to);
    }

    protected static GameObject Bin(RubbishType type) { return Game.GetTrashCan(type).gameObject; }

    protected static void NoErrors() { Assert.Null(Engine.lastException); }
}

// J10: quest mode.
public class LevelJobQuestTests : LevelJobGame
{
    [Fact]
    public void LevelOneFallsHintsOpensAndPaysACorrectTap()
    {
        // Only the quest-mode guide is marked here instead of calling NoGuides, and the boot is
        // done by hand so the fall is watched from its start.
        MyPrefs.SetBool("guide_quest_mode", true);
        Boot("TitleScene");
        Tap("任务模式");
        Assert.True(WaitFor(() => Sounds().Contains("♪ RubbishFall\n"), 3));
        // The fall sound has started but its stop has not played yet; the stop must follow within
        // 4 more seconds.
        Assert.DoesNotContain("RubbishFall stop", Sounds());
        Assert.True(WaitFor(() => Sounds().Contains("♪ RubbishFall stop"), 4));
        Assert.True(WaitFor(() => Screen().Contains("\"找到<color=red>2</color>种<color=red>有害垃圾</color>\""), 1));
        // The quest hint shows before input opens, and the clock still reads a full minute.
        Assert.False(InputOpen);
        Assert.Equal("1 0 0", ClockText);
        Assert.True(WaitFor(() => InputOpen, 3));
        Assert.False(Shows<QuestHint>());
        // Opening input leaves the clock at 1 0 0; the next check needs 58 left within 2.1
        // seconds, so the clock counts down in whole seconds.
        Assert.Equal("1 0 0", ClockText);
        Assert.Equal("有害垃圾", Game.questText.text);
        Assert.Equal("0/2", Game.questCountText.text);
        Assert.True(WaitFor(() => Left == 58, 2.1f));
        Assert.Equal("0 5 8", ClockText);

        RubbishItem item = Item(RubbishType.INJURANT);
        Vector3 bin = Bin(RubbishType.INJURANT).transform.position;
        // Distance to the right bin before the tap. 0.35 seconds later more than half of it must
        // be covered, so the item flies toward its bin rather than vanishing.
        float distance = Vector3.Distance(item.transform.position, bin);
        Tap(item.gameObject);
        Assert.EndsWith("♪ Pickup\n", Sounds());
        Assert.Equal("1/2", Game.questCountText.text);
        Wait(0.35f);
        Assert.True(Vector3.Distance(item.transform.position, bin) < distance / 2);
        Wait(0.3f);
        // After 0.65 seconds in all, the item is gone from the board.
        Assert.DoesNotContain(item, Items);
        string screen = Screen();
        // The sort text is the name, with the description in parentheses only when the description
        // is not blank.
        Assert.Contains("SortDescText(Clone) \"" + (string.IsNullOrWhiteSpace(item._desc) ? item._name : item._name + "(" + item._desc + ")") + "\"", screen);
        Assert.Contains("AmountText \"+1\"", screen);
        Assert.Equal(1, Data.GetGold());
        Assert.Contains("GoldText \"1\"", screen);
        NoErrors();
    }

    [Fact]
    public void AWrongTapCostsFiveSeconds()
    {
        Play(GameMode.QUEST);
        int before = Left;
        Tap(Item(RubbishType.INJURANT, false).gameObject);
        Assert.EndsWith("♪ WrongAnswer\n", Sounds());
        // The range 5–6 allows one more second if the clock ticks while the tap runs.
        Assert.InRange(before - Left, 5, 6);
        string screen = Screen();
        Assert.Contains("HintText \"-5秒\"", screen);
        Assert.Contains("SinkText(Clone) \"-5\"", screen);
        Assert.Equal("0/2", Game.questCountText.text);
        Assert.Equal(0, Data.GetGold());
        NoErrors();
    }

    [Fact]
    public void AFinishedQuestHintsTheNextAndTheLastClearsTheLevel()
    {
        // The stored level is the last one cleared: storing 2 plays level 3, whose first quest is
        // 湿垃圾 and second 有害垃圾, and clearing it stores 3.
        Play(GameMode.QUEST, 2);
        Assert.Equal("湿垃圾", Game.questText.text);
        Tap(Item(RubbishType.WET).gameObject);
        Tap(Item(RubbishType.WET).gameObject);
        Assert.Equal("2/2", Game.questCountText.text);
        // Finishing a quest that is not the last shows the next quest's hint, and input closes
        // again while it shows.
        Assert.True(WaitFor(() => Shows<QuestHint>(), 1.5f));
        Assert.Contains("\"找到<color=red>2</color>种<color=red>有害垃圾</color>\"", Screen());
        Assert.False(InputOpen);
        Assert.True(WaitFor(() => InputOpen, 3));
        Assert.Equal("有害垃圾", Game.questText.text);
        Assert.Equal("0/2", Game.questCountText.text);
        Tap(Item(RubbishType.INJURANT).gameObject);
        Tap(Item(RubbishType.INJURANT).gameObject);
        Assert.True(WaitFor(() => Shows<LevelClearDialog>(), 2));
        Assert.Equal(3, Data.GetLevel(GameMode.QUEST));
        NoErrors();
    }

    // GameScene started as the first scene has level 0: it continues after the stored level, with that level's quest.
    [Fact]
    public void LevelZeroPlaysTheLevelAfterTheStoredOne()
    {
        NoGuides();
        Data.SetLevel(GameMode.QUEST, 2);
        // Booted straight into GameScene, level 0 resolves to the stored level plus one. That
        // gives level 3 with 55 seconds and 10 items, against 60 seconds and 5 items on level 1.
        Boot("GameScene");
        Assert.True(WaitFor(() => InputOpen, 8));
        Assert.Equal("3", Game.levelText.text);
        Assert.Equal("0 5 5", ClockText);
        Assert.Equal("湿垃圾", Game.questText.text);
        Assert.Equal(10, Items.Length);
    }
}

// J11: sort mode.
public class LevelJobSortTests : LevelJobGame
{
    [Fact]
    public void DraggingEachItemOntoItsBinSortsItAndClearsTheLevel()
    {
        Play(GameMode.SORT);
        Assert.Equal("分类全部垃圾", Game.questText.text);
        Assert.Equal("0/5", Game.questCountText.text);
        for (int n = 1; n <= 5; n++)
        {
            // Each pass drags the first unsorted item to its own bin; five sorts clear the level.
            RubbishItem item = Items.First(i => !i.isSorted);
            Drag(item, Bin(item._type));
            GameObject hand = Game.trashCanGuide.guideHand;
            Assert.True(hand.activeSelf);
            // While the item is held over a bin, the guide hand shows at that bin's x.
            Assert.Equal(Bin(item._type).transform.localPosition.x, hand.transform.localPosition.x);
            host.Release();
            Assert.Equal(n, Count(Sounds(), "♪ Pickup\n"));
            Assert.Equal(n + "/5", Game.questCountText.text);
            Wait(0.6f);
            Assert.DoesNotContain(item, Items);
            // Gold is checked only before the fifth sort, because that sort clears the level and
            // adds the clear bonus.
            if (n < 5) Assert.Equal(n, Data.GetGold());
        }
        Assert.True(WaitFor(() => Shows<LevelClearDialog>(), 2));
        // Gold is 5 for the items, plus a base bonus of 10, plus Left / 60 truncated. For example,
        // 50 seconds left gives 50 * 0.1 / 60 * 10 ≈ 0.83, which truncates to 0, so 15 in all.
        Assert.Equal(5 + 10 + (int)(Left * 0.1f / 60 * 10), Data.GetGold());
        Assert.Equal(1, Data.GetLevel(GameMode.SORT));
        NoErrors();
    }

    [Fact]
    public void TheWrongBinCostsTimeAndElsewhereCostsNothingAndBothReturnTheItem()
    {
        Play(GameMode.SORT);
        RubbishItem item = Items.First();
        Vector3 home = item.transform.position;
        int before = Left;
        // Picks a wrong bin: WET for a DRY item, DRY for any other.
        Drag(item, Bin(item._type == RubbishType.DRY ? RubbishType.WET : RubbishType.DRY));
        Assert.NotEqual(home, item.transform.position);
        host.Release();
        Assert.EndsWith("♪ WrongAnswer\n", Sounds());
        Assert.InRange(before - Left, 5, 6);
        Assert.Contains("HintText \"-5秒\"", Screen());
        Assert.Equal(home, item.transform.position);

        before = Left;
        // The quest text is no bin, so dropping there only returns the item, with no time lost and
        // no second wrong-answer sound.
        Drag(item, Game.questText.gameObject);
        Assert.NotEqual(home, item.transform.position);
        host.Release();
        Assert.Equal(home, item.transform.position);
        Assert.InRange(before - Left, 0, 1);
        Assert.Equal(1, Count(Sounds(), "♪ WrongAnswer"));
        Assert.Equal("0/5", Game.questCountText.text);
        Assert.Equal(0, Data.GetGold());
        NoErrors();
    }
}

// J12: level clear.
public class LevelJobClearTests : LevelJobGame
{
    [Fact]
    public void AClearStoresTheLevelPaysTheBonusRatesAndOffersTheNextLevel()
    {
        Play(GameMode.QUEST);
        // Timed so that the clock's next second falls between the clear and the dialog: a clock left running shows.
        int t = Left;
        Assert.True(WaitFor(() => Left != t, 1.1f));
        // A tick has just passed, and 0.7 seconds more moves the clear partway into the next
        // second.
        Wait(0.7f);
        int left = ClearQuestLevel();
        Assert.Equal(1, Data.GetLevel(GameMode.QUEST));
        Assert.Equal(1, Data.GetLevelHighest(GameMode.QUEST));
        int bonus = 10 + (int)(left * 0.1f / 60 * 10);
        // Stars are (left / 60 + 0.2) * 3 truncated, at least 1. For example, 45 left gives 2.85,
        // so 2 stars, and 60 left gives 3.6, so 3 stars.
        int stars = Math.Max((int)((left / 60f + 0.2f) * 3), 1);

        Assert.True(WaitFor(() => Shows<LevelClearDialog>(), 1));
        RatingStar[] lit = Find<LevelClearDialog>().ratingBar.stars;
        int[] seen = new int[30];
        // Counts the lit stars on each of 30 frames. The stars light one at a time, so every count
        // from 1 up to the final one must appear.
        for (int f = 0; f < seen.Length; f++) { seen[f] = lit.Count(s => s.IsHighlight()); Engine.Step(); }
        Assert.Equal(stars, seen.Last());
        for (int k = 1; k <= stars; k++) Assert.Contains(k, seen);
        Assert.Equal(left, Left);
        Assert.Contains("♪ Win\n", Sounds());
        Assert.Equal(bonus.ToString(), Find<LevelClearDialog>().bonusText.text);
        // The 2 comes from the two correct taps of level 1.
        Assert.Equal(2 + bonus, Data.GetGold());

        // Exactly one kind of ad follows a clear: the interstitial, showing its title, or the
        // rewarded-video text.
        Assert.True(Shows<DummyInterstitialAd>() ^ Screen().Contains("激励视频播放中(模拟广告)..."));
        Assert.True(!Shows<DummyInterstitialAd>() || Screen().Contains("\"插屏广告(模拟)\""));
        CloseAd();
        GameController old = Game;
        Tap("下一关");
        WaitOpen(old);
        Assert.Equal("2", Game.levelText.text);
        Assert.Equal("0/2", Game.questCountText.text);
        NoErrors();
    }

    [Fact]
    public void RestartReplaysTheLevelAfreshWithNoSecondAdAndBackGoesToTheTitle()
    {
        Play(GameMode.QUEST);
        ClearQuestLevel();
        Wait(1.2f);
        CloseAd();
        GameController old = Game;
        Tap("重新开始");
        WaitOpen(old);
        Assert.Equal("1", Game.levelText.text);
        Assert.Equal("1 0 0", ClockText);
        Assert.Equal("0/2", Game.questCountText.text);
        Assert.Equal(5, Items.Length);

        ClearQuestLevel();
        Wait(1.2f);
        // A second clear in the same run shows no ad; the log records that the interval between
        // ads has not yet passed.
        Assert.False(Shows<DummyInterstitialAd>());
        Assert.DoesNotContain("激励视频播放中", Screen());
        Assert.Contains(logs, l => l.StartsWith("广告展示间隔未到"));
        Tap("返回");
        Assert.True(WaitFor(() => Engine.sceneName == "TitleScene", 2));
        NoErrors();
    }
}

// J13: the clock.
public class LevelJobClockTests : LevelJobGame
{
    [Fact]
    public void TheClockCountsWholeSecondsWarnsAtTenAndKillsTheModeAtZero()
    {
        Play(GameMode.QUEST);
        // Waits up to 16 seconds for 45 left; the digits are not red yet and no warning has
        // played.
        Assert.True(WaitFor(() => Left == 45, 16));
        Assert.Equal("0 4 5", ClockText);
        Assert.NotEqual(Color.red, Clock.timeTexts[0].color);
        Assert.DoesNotContain("TimeWarning", Sounds());

        Assert.True(WaitFor(() => Left == 10, 36));
        // One more frame after reaching 10 lets the display update: all digits turn red, and the
        // message and the warning sound appear.
        Engine.Step();
        Assert.Equal("0 1 0", ClockText);
        Assert.All(Clock.timeTexts, t => Assert.Equal(Color.red, t.color));
        Assert.Contains("MsgText \"还剩10秒\"", Screen());
        Assert.Contains("♪ TimeWarning\n", Sounds());

        Assert.True(WaitFor(() => Left == 0, 11));
        Assert.Equal("0 0 0", ClockText);
        // At zero the mode is stored as dead. The game-over dialog follows within a second, and
        // the time-up sound plays one frame later.
        Assert.True(Data.IsDead(GameMode.QUEST));
        Assert.True(WaitFor(() => Shows<GameOverDialog>(), 1));
        Engine.Step();
        Assert.Contains("♪ Timeup\n", Sounds());
        Assert.Contains("TalkingData OnEvent game_over_level {QUEST=1}", logs);
        NoErrors();
    }
}

// J14: GameOver in a level.
public class LevelJobGameOverTests : LevelJobGame
{
    private void TimeUp()
    {
        // Waits out the whole minute plus slack, then closes any ad that came with the game-over.
        Assert.True(WaitFor(() => Shows<GameOverDialog>(), 62));
        Wait(0.8f);
        CloseAd();
    }

    [Fact]
    public void ReviveWithAPotionRestartsTheLevelAliveAndItStaysAlive()
    {
        Data.SetItemCount(ItemType.LIFE, 1);
        Play(GameMode.QUEST);
        TimeUp();
        GameController old = Game;
        Tap("复活");
        // Reviving spends the potion and clears the dead state at once, before the new level
        // opens.
        Assert.Equal(0, Data.GetItemCount(ItemType.LIFE));
        Assert.False(Data.IsDead(GameMode.QUEST));
        WaitOpen(old);
        Assert.Equal("1", Game.levelText.text);
        Assert.Equal("1 0 0", ClockText);
        Assert.Equal("0/2", Game.questCountText.text);
        Wait(6);
        Assert.False(Data.IsDead(GameMode.QUEST));
        Assert.False(Shows<GameOverDialog>());
        // Six seconds after reopening, 52–55 seconds are left: the revived level starts at a full
        // minute and keeps running.
        Assert.InRange(Left, 52, 55);
        NoErrors();
    }

    [Fact]
    public void NoPotionOpensTheShopAndBackAsksBeforeLeavingForTheTitle()
    {
        Play(GameMode.QUEST);
        TimeUp();
        Tap("复活");
        // Without a potion, reviving opens the shop with its notice instead, and the mode stays
        // dead.
        Assert.True(Shows<ShopDialog>());
        Assert.Contains("\"复活药水不足，请购买！\"", Screen());
        Assert.True(Data.IsDead(GameMode.QUEST));
        Tap(Child(Find<ShopDialog>(), "CloseButton"));
        Assert.False(Shows<ShopDialog>());

        Tap("返回");
        Assert.Contains("\"游戏失败了，退出关卡后依旧可以继续选择复活或者重置关卡。确定要离开吗？\"", Screen());
        // Answering 否 keeps the game-over dialog and the scene; only 是 leads back to the title.
        Tap("否");
        Assert.False(Shows<CommonDialog>());
        Assert.True(Shows<GameOverDialog>());
        Wait(2);
        Assert.Equal("GameScene", Engine.sceneName);

        Tap("返回");
        Tap("是");
        Assert.True(WaitFor(() => Engine.sceneName == "TitleScene", 2));
        Wait(0.1f);
        // Back on the title with the quest mode still dead, ghost1 is active.
        Assert.True(Find<TitleController>().ghost1.activeSelf);
        Assert.True(Data.IsDead(GameMode.QUEST));
        NoErrors();
    }
}

// J15: items in a level.
public class LevelJobItemTests : LevelJobGame
{
    [Fact]
    public void TheEyePulsesTheNextAnswerThenCoolsDownThenOpensTheShopWhenSpent()
    {
        Data.SetItemCount(ItemType.EYE, 1);
        Play(GameMode.QUEST);
        // The answer is the first item of the quest's type, 有害垃圾 on level 1.
        RubbishItem answer = Items.First(i => i._type == RubbishType.INJURANT);
        Tap("放大镜");
        Assert.Equal("放大镜", Find<SkillStartEffect>().skillNameText.text);
        Assert.Equal("0", Game._items[0].countText.text);
        Assert.Equal(0, Data.GetItemCount(ItemType.EYE));
        Assert.Contains("TalkingData OnEvent item_use {type=EYE}", logs);
        float[] scales = new float[10];
        for (int f = 0; f < scales.Length; f++) { Engine.Step(); scales[f] = answer.transform.localScale.x; }
        // The answer's x scale takes more than 3 distinct values over 10 frames, so it pulses,
        // while every other item keeps scale one.
        Assert.True(scales.Distinct().Count() > 3);
        Assert.All(Items.Where(i => i != answer), i => Assert.Equal(Vector3.one, i.transform.localScale));

        Tap("放大镜");
        Assert.False(Shows<ShopDialog>());
        // A second tap straight away is ignored: no shop opens and only one item_use line is
        // logged.
        Assert.Equal(1, Count(string.Join("\n", logs), "item_use"));
        Wait(1);
        Tap("放大镜");
        // After 1 second of cooldown, a tap with no magnifiers left opens the shop.
        Assert.True(Shows<ShopDialog>());
        NoErrors();
    }

    [Fact]
    public void TheHourglassAddsThirtySeconds()
    {
        Data.SetItemCount(ItemType.TIME, 2);
        Play(GameMode.QUEST);
        int before = Left;
        Tap("时间沙漏");
        // The range 29–30 allows one second ticking off during the tap.
        Assert.InRange(Left - before, 29, 30);
        Assert.Contains("FloatingText(Clone) \"+30\"", Screen());
        Assert.Equal("时间沙漏", Find<SkillStartEffect>().skillNameText.text);
        Assert.Equal("1", Game._items[1].countText.text);
        Assert.Contains("TalkingData OnEvent item_use {type=TIME}", logs);
        NoErrors();
    }
}

// J16: the four skills at play, at their top level.
public class LevelJobSkillTests : LevelJobGame
{
    [Fact]
    public void SkillsAddTimePayMorePerItemRaiseTheBonusAndSoftenThePenalty()
    {
        foreach (SkillType s in Enum.GetValues(typeof(SkillType))) Data.SetSkillLevel(s, 3);
        NoGuides();
        Boot("TitleScene");
        Tap("任务模式");
        WaitOpen();
        // Skills at level 3 add 15 seconds, so the clock opens at 75 seconds, shown as 1 1 5.
        Assert.Equal("1 1 5", ClockText);
        Assert.Contains("HintText \"+15秒\"", Screen());
        Engine.Step();
        Assert.Contains("♪ PowerUp\n", Sounds());

        int before = Left;
        Tap(Item(RubbishType.INJURANT, false).gameObject);
        // At level 3 the wrong-tap penalty drops from 5 seconds to 2.
        Assert.InRange(before - Left, 2, 3);
        Assert.Contains("HintText \"-2秒\"", Screen());

        Tap(Item(RubbishType.INJURANT).gameObject);
        Wait(0.6f);
        // A correct tap pays 4 gold instead of 1.
        Assert.Contains("AmountText \"+4\"", Screen());
        Assert.Equal(4, Data.GetGold());
        // The clear bonus gains 3 over the base of 10 + left / 60 truncated.
        int bonus = 10 + (int)(ClearQuestLevel() * 0.1f / 60 * 10) + 3;
        Wait(0.6f);
        // The 8 is two correct taps of 4 gold each.
        Assert.Equal(8 + bonus, Data.GetGold());
        NoErrors();
    }
}

// J17: pause.
public class LevelJobPauseTests : LevelJobGame
{
    [Fact]
    public void PauseRecordsTheMemoStopsTheClockAndContinueRunsItOn()
    {
        Play(GameMode.QUEST);
        Tap("暂停");
        Assert.NotNull(Data.GetLevelMemo(GameMode.QUEST));
        Assert.True(Shows<PauseDialog>());
        int left = Left;
        Wait(3);
        // Three seconds of pause leave the clock unchanged.
        Assert.Equal(left, Left);
        Tap("继续");
        Assert.False(Shows<PauseDialog>());
        Wait(2.5f);
        // Two or three seconds are gone 2.5 seconds after continuing, depending on where in a
        // second the pause fell.
        Assert.InRange(left - Left, 2, 3);
        NoErrors();
    }

    [Fact]
    public void RestartPlaysTheLevelAfreshAndBackGoesToTheTitle()
    {
        Play(GameMode.QUEST);
        Tap(Item(RubbishType.INJURANT).gameObject);
        Wait(1.2f);
        Assert.Equal("1/2", Game.questCountText.text);
        Tap("暂停");
        GameController old = Game;
        Tap("重新开始");
        WaitOpen(old);
        // The restart replays the fall sound, clears the memo and sets level 1 up afresh with 5
        // items.
        Assert.Equal(2, Count(Sounds(), "♪ RubbishFall\n"));
        Assert.Null(Data.GetLevelMemo(GameMode.QUEST));
        Assert.Equal("1", Game.levelText.text);
        Assert.Equal("1 0 0", ClockText);
        Assert.Equal("0/2", Game.questCountText.text);
        Assert.Equal(5, Items.Length);

        Tap("暂停");
        Tap("返回");
        Assert.True(WaitFor(() => Engine.sceneName == "TitleScene", 2));
        NoErrors();
    }
}
