/*
 * Plays scenario tests through the game's own scenes. Each test boots a scene, taps or drags
 * objects through the test host, lets game time pass, and checks sounds, screen text, saved data
 * and component state. MoreJobTest supplies the shared moves. Restart followed by StartMode or
 * StartLevel simulates quitting the app and launching it again on the same save folder. Small
 * readers turn the clock, quest bar and guide into plain values. Most tests call NoGuides before
 * starting a level; the guide tests do not, and check that each guide shows, holds the clock and
 * does not come back.
 */
using System.IO;
using System.Linq;
using Sister.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J18–J24 played through the start's scenes. Shared helpers for the MoreJob* classes.
public abstract class MoreJobTest : GameTest
{
    // A new run of the game on the same install: empty engine, a DataManager read from the same folder.
    protected static void Restart()
    {
        Engine.Reset();
        ForgetData();
        // GameState.curLevel and GameOverDialog.isFromTitle are static, so they survive the engine
        // reset and are set back by hand; left alone, the previous run's values would carry into
        // the next start.
        GameState.curLevel = 0;
        GameOverDialog.isFromTitle = false;
    }

    /// <summary>
    /// Enters a mode from the title screen as a player would, so whatever the title does on entry
    /// also runs, including resuming a saved level memo as the resume test expects.
    /// </summary>
    protected void StartMode(GameMode mode)
    {
        Boot("TitleScene");
        Tap(mode == GameMode.QUEST ? "任务模式" : "分类模式");
        // Steps the engine until Game is present, giving up after 150 steps; the extra step after
        // the loop lets one more frame run before the caller inspects anything.
        for (int i = 0; i < 150 && Game == null; i++) Engine.Step();
        Engine.Step();
    }


    /// <summary>
    /// Only items still in play: sorted ones are dropped, so index 0 is the first item left to
    /// handle.
    /// </summary>
    protected static RubbishItem[] Items() { return FindAll<RubbishItem>().Where(i => !i.IsSorted()).ToArray(); }

    /// <summary>
    /// First throws when no bin of that type exists.
    /// </summary>
    protected static TrashCan Bin(RubbishType type) { return FindAll<TrashCan>().First(c => c._type == type); }

    protected static int ClockSeconds()
    {
        Text[] t = Find<Clock>().timeTexts;
        // The clock's three digit texts are minutes, tens of seconds and units; "2","0","5" gives
        // 2*60 + 0*10 + 5 = 125.
        return int.Parse(t[0].text) * 60 + int.Parse(t[1].text) * 10 + int.Parse(t[2].text);
    }

    // The first item (in container order) of the quest shown on the quest bar.
    protected static RubbishItem QuestAnswer()
    {
        // Matches on the display name, so it relies on Util.RubbishType2Name giving exactly the
        // quest bar text; First throws when no remaining item fits.
        return Items().First(i => Util.RubbishType2Name(i._type) == Game.questText.text);
    }

    /// <summary>
    /// A full drag through the host (press on the item, move over the bin, release), which is the
    /// input sort mode answers with.
    /// </summary>
    protected void Drag(RubbishItem item, TrashCan bin)
    {
        host.Press(item.gameObject);
        host.Move(bin.gameObject);
        host.Release();
    }

    // One right answer in either mode.
    protected void AnswerOne(GameMode mode)
    {
        // Quest mode is answered by tapping; sort mode by dragging the first remaining item into
        // the bin of its own type.
        if (mode == GameMode.QUEST) Tap(QuestAnswer().gameObject);
        else { RubbishItem item = Items()[0]; Drag(item, Bin(item._type)); }
    }

    /// <summary>
    /// Reads the first Text found under the guide's message box.
    /// </summary>
    protected static string GuideMessage() { return Find<GuideLayer>().messagebox.GetComponentInChildren<Text>().text; }
}

public class MoreJobResumeTests : MoreJobTest
{
    // J18: quit (quest) or app pause (sort) mid-level → the next start restores items, places, progress, time.
    [Theory]
    [InlineData(GameMode.QUEST, "quit")]
    [InlineData(GameMode.SORT, "pause")]
    public void LeavingMidLevelResumesTheSameLevelOnTheNextStart(GameMode mode, string command)
    {
        NoGuides();
        Data.SetSkillLevel(SkillType.AddInitTime, 1);
        StartLevel(mode);
        // The level start plays the fall and power-up sounds; the resumed start must not play them
        // again, which is checked only on the sounds heard after mark.
        Assert.Contains("♪ RubbishFall", Sounds());
        Assert.Contains("♪ PowerUp", Sounds());
        AnswerOne(mode);
        Wait(3);
        // Taken after a 3 s wait; the resumed side also waits 3 s before its snapshot, so both are
        // compared after the same delay and in container order.
        var before = Items().Select(i => new { i._id, i.transform.position }).ToList();
        string quest = Game.questText.text, progress = Game.questCountText.text;
        int time = ClockSeconds();
        // Progress must be past zero, or restoring it would prove nothing.
        Assert.NotEqual("0", progress.Split('/')[0]);

        host.Execute(command);
        // The quit or pause must have written a level memo for this mode.
        Assert.NotNull(Data.GetLevelMemo(mode));
        Restart();
        // Sounds accumulate across the restart, so only the part after this mark belongs to the
        // resumed start.
        int mark = Sounds().Length;
        StartMode(mode);

        // Checked before any waiting: the clock must come back at exactly the saved second.
        Assert.Equal(time, ClockSeconds());
        Wait(3);
        var after = Items().Select(i => new { i._id, i.transform.position }).ToList();
        Assert.Equal(before.Select(b => b._id), after.Select(a => a._id));
        for (int i = 0; i < before.Count; i++)
            Assert.True(Vector3.Distance(before[i].position, after[i].position) < 0.01f, "item " + i + " moved");
        Assert.Equal(quest, Game.questText.text);
        Assert.Equal(progress, Game.questCountText.text);
        string since = Sounds().Substring(mark);
        Assert.DoesNotContain("♪ RubbishFall", since);
        Assert.DoesNotContain("♪ PowerUp", since);
        // After 3 s of play the clock may have run, but by no more than those 3 seconds.
        Assert.InRange(ClockSeconds(), time - 3, time);
        // The resume uses up the memo, so a later start begins fresh.
        Assert.Null(Data.GetLevelMemo(mode));
    }
}

public class MoreJobTrashInfoTests : MoreJobTest
{
    // J19: a bin opens its page; ‹ › step through the four categories with the page sound.
    [Fact]
    public void TappingABinShowsItsCategoryPageAndTheArrowsStepThroughTheOthers()
    {
        // The data file splits on blank lines into alternating title and content blocks: page p's
        // title is block 2p and its text is block 2p+1.
        string[] blocks = File.ReadAllText(Path.Combine(Resources.root, "data", "TrashInfos.txt")).Split("\r\n\r\n");
        NoGuides();
        StartLevel(GameMode.QUEST);
        // Tapping the recycling bin opens on the first page, which the loop expects at index 0.
        Tap(Bin(RubbishType.RECYCLING).gameObject);
        TrashInfoDialog dialog = Find<TrashInfoDialog>();
        Assert.NotNull(dialog);

        string[] titles = { "可回收物", "有害垃圾", "湿垃圾", "干垃圾" };
        for (int page = 0; page < 4; page++)
        {
            if (page > 0) Tap("›");
            Assert.Equal(titles[page], blocks[2 * page]);
            Assert.Equal(blocks[2 * page], dialog.titleText.text);
            Assert.Equal(blocks[2 * page + 1], dialog.contentText.text);
            // The first page disables ‹ and the last page disables ›.
            Assert.Equal(page > 0, dialog.prevBtn.interactable);
            Assert.Equal(page < 3, dialog.nextBtn.interactable);
        }
        // Three › taps moved three pages, with one Page sound each.
        Assert.Equal(3, Count(Sounds(), "♪ Page"));
        // On the last page › is disabled, so the title stays put; only the following ‹ adds a
        // sound, making four.
        Tap("›");
        Assert.Equal("干垃圾", dialog.titleText.text);
        Tap("‹");
        Assert.Equal("湿垃圾", dialog.titleText.text);
        Assert.Equal(4, Count(Sounds(), "♪ Page"));
    }
}

public class MoreJobGuideTests : MoreJobTest
{
    // J20: quest level 1 highlights the next answer; the clock waits, a wrong tap costs nothing; the answer ends it for good.
    [Fact]
    public void QuestLevelOneGuideHighlightsTheAnswerWaitsAndEndsOnce()
    {
        StartLevel(GameMode.QUEST);
        GuideLayer layer = Find<GuideLayer>();
        Assert.NotNull(layer);
        // Guides are left on here, and quest level 1 opens with this message both in the component
        // and on screen.
        Assert.Equal("根据任务要求，点击对应分类的垃圾。", GuideMessage());
        Assert.Contains("根据任务要求，点击对应分类的垃圾。", Screen());
        RubbishItem answer = QuestAnswer();
        // The unmask hole sits exactly on the item the quest wants.
        Assert.Equal(answer.transform.position, layer.unmaskImage.transform.position);
        int time = ClockSeconds();
        // With the guide up, three seconds pass without the clock moving.
        Wait(3);
        Assert.Equal(time, ClockSeconds());
        // FirstOrDefault covers a level whose items all share the answer's type; in that case the
        // wrong tap is skipped.
        RubbishItem wrong = Items().FirstOrDefault(i => i._type != answer._type);
        if (wrong != null)
        {
            Tap(wrong.gameObject);
            Assert.Contains("♪ WrongAnswer", Sounds());
            Assert.Equal(time, ClockSeconds());
        }

        Tap(answer.gameObject);
        Wait(1.5f);
        Assert.Null(Find<GuideLayer>());
        // Quest level 1 asks for two of one type, so one right answer reads 1/2, and the guide is
        // gone within 1.5 s.
        Assert.Equal("1/2", Game.questCountText.text);
        Wait(2);
        // Once the guide has ended, the clock runs again.
        Assert.True(ClockSeconds() < time, "the clock runs on");

        // A fresh launch into the same mode must not show the guide again, even after 6 s.
        Restart();
        StartMode(GameMode.QUEST);
        Wait(6);
        Assert.Null(Find<GuideLayer>());
    }

    // J20: the sort (level 1), bin (level 2) and item (level 3) guides, each shown until done and not again.
    [Theory]
    [InlineData(GameMode.SORT, 0, "将垃圾拖到对应的垃圾桶里")]
    [InlineData(GameMode.QUEST, 1, "点击垃圾桶查看垃圾分类说明。")]
    [InlineData(GameMode.QUEST, 2, "使用道具【放大镜】,自动找到下一个目标。")]
    public void EachOtherGuideShowsOnceUntilDone(GameMode mode, int storedLevel, string message)
    {
        // Each row pairs a mode and stored level with the guide expected on that level.
        StartLevel(mode, storedLevel);
        GuideLayer layer = Find<GuideLayer>();
        Assert.NotNull(layer);
        Assert.Equal(message, GuideMessage());
        int time = ClockSeconds();
        Wait(2);
        // As with the quest guide, the clock holds while the guide is up.
        Assert.Equal(time, ClockSeconds());

        if (mode == GameMode.SORT)
        {
            // The sort guide points its hand and hole at a dry item; First throws if the level has
            // none.
            RubbishItem item = Items().First(i => i._type == RubbishType.DRY);
            Assert.True(layer.hand.activeInHierarchy, "the hand shows");
            Assert.Equal(item.transform.position, layer.unmaskImage.transform.position);
            // A drag into the wrong bin plays the error sound but costs no time and leaves the
            // guide in place.
            Drag(item, Bin(RubbishType.WET));
            Assert.Contains("♪ WrongAnswer", Sounds());
            Assert.Equal(time, ClockSeconds());
            Assert.NotNull(Find<GuideLayer>());
            Drag(item, Bin(RubbishType.DRY));
        }
        else if (storedLevel == 1)
        {
            // The bin guide highlights the first bin in Game.trashCans, and tapping that bin opens
            // the info dialog, which ends the guide.
            TrashCan bin = Game.trashCans[0];
            Assert.Equal(bin.transform.position, layer.unmaskImage.transform.position);
            Tap(bin.gameObject);
            Assert.NotNull(Find<TrashInfoDialog>());
        }
        else
        {
            Item eye = Game._items[0];
            // The item guide starts with exactly one magnifier, shown in its counter; using it
            // drops the count to zero.
            Assert.Equal(1, Data.GetItemCount(ItemType.EYE));
            Assert.Equal("1", eye.countText.text);
            Assert.Equal(eye.transform.position, layer.unmaskImage.transform.position);
            Tap("放大镜");
            Assert.Equal(0, Data.GetItemCount(ItemType.EYE));
        }
        Wait(1);
        Assert.Null(Find<GuideLayer>());

        Restart();
        StartLevel(mode, storedLevel);
        // After a restart on the same level no guide shows, and the spent magnifier is not
        // replaced.
        Assert.Null(Find<GuideLayer>());
        Assert.Equal(0, Data.GetItemCount(ItemType.EYE));
    }
}

public class MoreJobTouchHintTests : MoreJobTest
{
    // J21: pressing an item shows its name in the TouchHint; releasing fades it out.
    [Fact]
    public void PressingAnItemShowsItsNameAndReleasingFadesIt()
    {
        NoGuides();
        StartLevel(GameMode.SORT);
        TouchHint hint = Find<TouchHint>();
        // The hint starts fully transparent.
        Assert.Equal(0f, hint.canvasGroup.alpha);
        RubbishItem item = Items()[0];

        host.Press(item.gameObject);
        Assert.Equal(1f, hint.canvasGroup.alpha);
        Assert.Equal(item._name, hint.hintText.text);
        // While the item is held, the screen dump lists the name as HintText.
        Assert.Contains("HintText \"" + item._name + "\"", Screen());

        host.Release();
        Wait(0.2f);
        // 0.2 s after release the hint is mid-fade; by 0.7 s it is fully transparent and gone from
        // the screen.
        Assert.InRange(hint.canvasGroup.alpha, 0.01f, 0.99f);
        Wait(0.5f);
        Assert.Equal(0f, hint.canvasGroup.alpha);
        Assert.DoesNotContain("HintText \"" + item._name + "\"", Screen());
    }
}

public class MoreJobToastTests : MoreJobTest
{
    // J22: a new toast pushes the older one up; each fades and is gone about 2 s after it came.
    [Fact]
    public void ToastsStackAndFadeAwayAfterAboutTwoSeconds()
    {
        // Each tap on the free-gold button raises a toast; the taps come at t=0 and t=0.5, and the
        // snapshot is at t=0.8.
        Boot("TitleScene");
        Tap("免费金币");
        Wait(0.5f);
        Tap("免费金币");
        Wait(0.3f);
        Toast[] toasts = FindAll<Toast>();
        Assert.Equal(2, toasts.Length);
        // FindAll returns the older toast first here, and the newer one has pushed it above
        // itself.
        Assert.True(toasts[0].transform.localPosition.y > toasts[1].transform.localPosition.y, "the older toast moved up");
        Assert.Equal(2, Count(Screen(), "激励视频播放中(模拟广告)..."));

        // At t=1.6 the older toast (age 1.6) is fading while the newer one (age 1.1) is still
        // opaque.
        Wait(0.8f);
        Assert.InRange(toasts[0].canvasGroup.alpha, 0.01f, 0.99f);
        Assert.Equal(1f, toasts[1].canvasGroup.alpha);
        Wait(0.4f);
        // At t=2.0 the older toast is gone; at t=2.6 the newer one, now 2.1 s old, is gone too.
        Assert.Single(FindAll<Toast>());
        Wait(0.6f);
        Assert.Empty(FindAll<Toast>());
    }
}

public class MoreJobSaveTests : MoreJobTest
{
    // J23: the saved state survives quitting and starting again, in encrypted files.
    [Fact]
    public void EverythingSavedSurvivesARestart()
    {
        NoGuides();
        GameData d = Data;
        d.SetGold(123);
        d.SetItemCount(ItemType.EYE, 2);
        d.SetItemCount(ItemType.TIME, 1);
        d.SetSkillLevel(SkillType.FindItemGold, 2);
        d.SetLevel(GameMode.QUEST, 3);
        // Raising SORT to 5 then lowering it to 2 keeps 5 as the highest.
        d.SetLevel(GameMode.SORT, 5);
        d.SetLevel(GameMode.SORT, 2);
        d.SetDead(GameMode.SORT, true);
        // Quitting mid-level leaves a quest-mode memo whose item ids must survive the restart.
        StartLevel(GameMode.QUEST);
        int[] ids = Items().Select(i => i._id).ToArray();
        host.Execute("quit");

        string folder = Application.persistentDataPath;
        // Both save slots exist and are encrypted: no key appears in clear on disk, but the
        // AES-decrypted text has a gold field.
        foreach (string name in new[] { "data1.json", "data2.json" })
        {
            string text = File.ReadAllText(Path.Combine(folder, name));
            Assert.DoesNotContain("gold", text);
            Assert.Contains("\"gold\"", MyCryptography.AES.AESDecrypt(text));
        }

        Restart();
        Boot("TitleScene");
        GameData r = Data;
        // A new GameData object, so every value below was read back from disk.
        Assert.NotSame(d, r);
        Assert.Equal(123, r.GetGold());
        Assert.Equal(2, r.GetItemCount(ItemType.EYE));
        Assert.Equal(1, r.GetItemCount(ItemType.TIME));
        Assert.Equal(2, r.GetSkillLevel(SkillType.FindItemGold));
        Assert.Equal(3, r.GetLevel(GameMode.QUEST));
        Assert.Equal(2, r.GetLevel(GameMode.SORT));
        Assert.Equal(5, r.GetLevelHighest(GameMode.SORT));
        Assert.True(r.IsDead(GameMode.SORT));
        Assert.False(r.IsDead(GameMode.QUEST));
        // The memo's ids keep the item order seen before quitting.
        Assert.Equal(ids, r.GetLevelMemo(GameMode.QUEST).rubbishes.Select(m => m.id).ToArray());
        Assert.Null(r.GetLevelMemo(GameMode.SORT));
        string screen = Screen();
        // The title shows each mode's highest level: quest 3, and sort 5 even though sort's
        // current level is 2.
        Assert.Contains("任务模式：3关   分类模式：5关", screen);
        Assert.Contains("GoldText \"123\"", screen);
    }
}

public class MoreJobLevelRulesTests : MoreJobTest
{
    // J24: quest mode pads to the level's item count and holds the quest's items; sort mode holds exactly the quests' total.
    [Theory]
    [InlineData(GameMode.QUEST, 0)]
    [InlineData(GameMode.SORT, 9)]
    public void ALevelHoldsTheItemsItsModeAsks(GameMode mode, int storedLevel)
    {
        NoGuides();
        StartLevel(mode, storedLevel);
        RubbishItem[] items = Items();
        // The quest bar reads current/target; the part after the slash is the target.
        int target = int.Parse(Game.questCountText.text.Split('/')[1]);
        if (mode == GameMode.QUEST)
        {
            // Quest mode fills the level to five items, and at least the target number of them
            // must be of the quest's type.
            Assert.Equal(5, items.Length);
            Assert.Equal("有害垃圾", Game.questText.text);
            Assert.True(items.Count(i => i._type == RubbishType.INJURANT) >= target);
        }
        else
        {
            Assert.Equal("分类全部垃圾", Game.questText.text);
            Assert.Equal(10, target);
            // Sort mode shows exactly the quests' total, with no padding.
            Assert.Equal(target, items.Length);
        }
        // The clone count on screen equals the remaining items, so no other item objects are
        // present.
        Assert.Equal(items.Length, Count(Screen(), "RubbishItem(Clone)"));
    }
}
