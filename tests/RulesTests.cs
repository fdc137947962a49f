/*
 * Unit tests for the game's rules, most run against single components built by hand rather than
 * scenes. Make builds the small pieces tests share: level quests, bare Text objects, a
 * SkillManager loaded with the skill table, and 100-unit rectangles. Classes deriving GameTest run
 * inside the test engine with its game data, Engine.Run and ForgetData. LevelRulesTests,
 * GameDataRulesTests and AlgorithmRulesTests use plain objects only. Several tests loop over
 * random results to check properties that must hold for every draw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sister.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RulesTests
{
    // Receives the clock's messages on the object tagged "GameController".
    public class ClockReceiver : MonoBehaviour
    {
        /// <summary>
        /// Counts OnTimeUp messages; the clock tests expect exactly one.
        /// </summary>
        public int timeUps;
        /// <summary>
        /// Seconds left reported with each OnTimeWarning, in arrival order.
        /// </summary>
        public List<int> warnings = new List<int>();
        void OnTimeUp() { timeUps++; }
        void OnTimeWarning(int left) { warnings.Add(left); }
    }

    static class Make
    {
        public static LevelQuest Quests(GameMode mode, int level) { return GameDataHelper.GetLevelQuest(mode, level); }

        public static Text Text(string name = "t") { return new GameObject(name).AddComponent<Text>(); }

        /// <summary>
        /// Util reads skill values through this manager's table: changing sm.skillDef later changes
        /// Util's answers, as the wrong-answer test shows.
        /// </summary>
        public static SkillManager Skills()
        {
            SkillManager sm = new GameObject("sm").AddComponent<SkillManager>();
            sm.skillDef = Resources.Load<SkillDef>("data/SkillDef");
            return sm;
        }

        /// <summary>
        /// Default pivot is the centre, so two of these 100-wide rects overlap only while their
        /// centres are under 100 apart on both axes.
        /// </summary>
        public static RectTransform Rect(float x, float y)
        {
            RectTransform rt = (RectTransform)new GameObject("a", typeof(RectTransform)).transform;
            rt.sizeDelta = new Vector2(100, 100);
            rt.position = new Vector3(x, y, 0);
            return rt;
        }
    }

    public class LevelRulesTests
    {
        /// <summary>
        /// Levels 1 and 2 share one grade; levels 3 and 12 lower the time and raise the bonus and
        /// item count.
        /// </summary>
        [Theory]
        [InlineData(GameMode.QUEST, 1, 60, 10, 5)]
        [InlineData(GameMode.SORT, 2, 60, 10, 5)]
        [InlineData(GameMode.QUEST, 3, 55, 15, 10)]
        [InlineData(GameMode.SORT, 12, 45, 25, 15)]
        public void GradeSetsTimeBonusAndItemCount(GameMode mode, int level, int time, int bonus, int items)
        {
            LevelQuest lq = Make.Quests(mode, level);
            Assert.Equal(new[] { time, bonus, items }, new[] { lq.time, lq.bonus, lq.showItemCount });
            Assert.Equal(mode, lq.mode);
        }

        [Theory]
        [InlineData(GameMode.QUEST, 1, "INJURANT2")]
        [InlineData(GameMode.QUEST, 3, "WET2 INJURANT2")]
        [InlineData(GameMode.QUEST, 5, "DRY3 WET3")]
        [InlineData(GameMode.SORT, 1, "DRY3 WET2")]
        [InlineData(GameMode.SORT, 3, "WET3 INJURANT2 RECYCLING3")]
        [InlineData(GameMode.SORT, 5, "INJURANT3 RECYCLING4 WET3")]
        public void LowGradesHaveFixedQuests(GameMode mode, int level, string quests)
        {
            // Each quest prints as type then count; quest level 3, for example, is two WET then
            // two INJURANT.
            Assert.Equal(quests, string.Join(" ", Make.Quests(mode, level).quests.Select(q => q.type + "" + q.targetCount)));
        }

        [Theory]
        [InlineData(GameMode.QUEST, 10, 2, 8)]
        [InlineData(GameMode.QUEST, 70, 3, 16)]
        [InlineData(GameMode.QUEST, 100, 4, 20)]
        [InlineData(GameMode.SORT, 10, 4, 10)]
        [InlineData(GameMode.SORT, 100, 4, 28)]
        public void RandomGradesSumToTotalWithDistinctTypes(GameMode mode, int level, int types, int total)
        {
            // Higher levels draw quests at random, so each row is checked over 20 draws: a fixed
            // number of distinct types, counts summing to the level total, none zero, none
            // UNKNOWN.
            for (int i = 0; i < 20; i++)
            {
                List<Quest> qs = Make.Quests(mode, level).quests;
                Assert.Equal(types, qs.Count);
                Assert.Equal(total, qs.Sum(q => q.targetCount));
                Assert.All(qs, q => Assert.True(q.targetCount > 0 && q.type != RubbishType.UNKNOWN));
                Assert.Equal(types, qs.Select(q => q.type).Distinct().Count());
            }
        }

        [Fact]
        public void RandomSplitKeepsSumWithoutZeroAndTypesAreDistinct()
        {
            for (int i = 0; i < 50; i++)
            {
                // Twelve is split into four positive parts, and types are drawn without repeats.
                int[] parts = Util.Random2Array(12, 4);
                Assert.Equal(4, parts.Length);
                Assert.Equal(12, parts.Sum());
                Assert.DoesNotContain(0, parts);
                RubbishType[] types = Util.RandomRubbishTypes(4);
                Assert.Equal(4, types.Distinct().Count());
                Assert.DoesNotContain(RubbishType.UNKNOWN, types);
                Assert.Equal(3, Util.RandomRubbishTypes(3).Distinct().Count());
            }
        }

        [Fact]
        public void QuestProgressStopsAtTargetAndStaysOnLastQuest()
        {
            LevelQuest lq = new LevelQuest(GameMode.QUEST);
            lq.Add(new Quest(RubbishType.WET, 2));
            lq.Add(new Quest(RubbishType.DRY, 1));
            // Three adds on a target of two stop the count at two.
            for (int i = 0; i < 3; i++) lq.AddCurQuestCount();
            Assert.Equal(2, lq.quests[0].curCount);
            Assert.True(lq.IsCurQUestFinished());
            Assert.Equal(1, lq.GetFinishedCount());
            Assert.False(lq.IsFinished());
            Assert.Equal(RubbishType.DRY, lq.GotoNextQuest().type);
            lq.AddCurQuestCount();
            // On the last quest, GotoNextQuest returns that same quest and leaves the index at 1.
            Assert.Same(lq.quests[1], lq.GotoNextQuest());
            Assert.Equal(1, lq.curQuestIndex);
            Assert.Equal(2, lq.GetFinishedCount());
            Assert.True(lq.IsFinished());
        }
    }

    public class GameDataRulesTests
    {
        [Fact]
        public void GoldClampsAtZeroAndTotalCountsOnlyGains()
        {
            GameData d = new GameData();
            d.IncreaseGold(10);
            // 10 minus 25 stops at 0 instead of going negative; goldTotal adds only gains, 10 + 5
            // = 15.
            d.DecreaseGold(25);
            Assert.Equal(0, d.GetGold());
            d.IncreaseGold(5);
            Assert.Equal(5, d.GetGold());
            Assert.Equal(15, d.statisticsData.goldTotal);
        }

        [Fact]
        public void SetLevelRaisesOnlyTheHighestAndResetRevives()
        {
            GameData d = new GameData();
            d.SetLevel(GameMode.QUEST, 7);
            // Lowering the level moves only the current level; the highest stays 7.
            d.SetLevel(GameMode.QUEST, 3);
            Assert.Equal(3, d.GetLevel(GameMode.QUEST));
            Assert.Equal(7, d.GetLevelHighest(GameMode.QUEST));
            Assert.Equal(0, d.GetLevelHighest(GameMode.SORT));
            d.SetDead(GameMode.QUEST, true);
            d.SetLevelMemo(GameMode.QUEST, new LevelMemo());
            // Reset clears death and the memo and sets the current level to 0, while the highest
            // stays 7.
            d.ResetLevelAndRevive(GameMode.QUEST);
            Assert.False(d.IsDead(GameMode.QUEST));
            Assert.Null(d.GetLevelMemo(GameMode.QUEST));
            Assert.Equal(0, d.GetLevel(GameMode.QUEST));
            Assert.Equal(7, d.GetLevelHighest(GameMode.QUEST));
        }
    }

    public class SaveRulesTests : GameTest
    {
        /// <summary>
        /// Save slots are data1.json and data2.json in the persistent data folder.
        /// </summary>
        static string Slot(int n) { return Path.Combine(Application.persistentDataPath, "data" + n + ".json"); }

        /// <summary>
        /// Two saves in a row on the shared DataManager, with gold 10 and then 20.
        /// </summary>
        private DataManager SaveTwice()
        {
            DataManager dm = DataManager.GetInstance();
            Data.SetGold(10);
            dm.Save();
            Data.SetGold(20);
            dm.Save();
            return dm;
        }

        [Fact]
        public void SavesAlternateEncryptedAndTheNewestIsRead()
        {
            // A fresh install writes slot 1 only.
            DataManager.GetInstance();
            Assert.True(File.Exists(Slot(1)));
            Assert.False(File.Exists(Slot(2)));
            DataManager dm = SaveTwice();
            // Saves alternate: gold 10 went to slot 2, then gold 20 back to slot 1.
            Assert.Equal(20, dm.DoRead(Slot(1)).gold);
            Assert.Equal(10, dm.DoRead(Slot(2)).gold);
            foreach (int n in new[] { 1, 2 })
            {
                string text = File.ReadAllText(Slot(n));
                Assert.DoesNotContain("gold", text);
                // Neither slot starts with a JSON brace or shows a key in clear.
                Assert.False(text.TrimStart().StartsWith("{"));
            }
            // Reloading reads the newer save, gold 20.
            ForgetData();
            Assert.Equal(20, Data.gold);
        }

        [Fact]
        public void BrokenNewestFallsBackAndNoSaveMakesAFreshOne()
        {
            SaveTwice();
            // A corrupt slot 1 makes the load fall back to slot 2's gold 10.
            File.WriteAllText(Slot(1), "broken");
            ForgetData();
            Assert.Equal(10, Data.gold);
            File.Delete(Slot(1));
            File.Delete(Slot(2));
            ForgetData();
            // With no slots the data starts fresh at 0, and exactly one slot file is written.
            Assert.Equal(0, Data.gold);
            string made = new[] { Slot(1), Slot(2) }.Single(File.Exists);
            Assert.Equal(0, DataManager.GetInstance().DoRead(made).gold);
        }
    }

    public class ScoreRulesTests : GameTest
    {
        [Theory]
        [InlineData(0, 107)]
        [InlineData(1, 117)]
        [InlineData(3, 137)]
        public void BonusGoldAddsTimeShareAndClearBonusSkill(int skillLevel, int gold)
        {
            Make.Skills();
            if (skillLevel > 0) Data.SetSkillLevel(SkillType.ClearBonus, skillLevel);
            // Every row uses the same inputs; over the 107 base, ClearBonus adds 10 at level 1 and
            // 30 at level 3.
            Assert.Equal(gold, Util.GetLevelBonusGold(100, 60, 45));
        }

        [Theory]
        [InlineData(60, 0, 1)]
        [InlineData(60, 30, 2)]
        [InlineData(60, 60, 3)]
        public void StarScoreFollowsTimeLeftFromOne(int levelTime, int remaining, int stars)
        {
            // Out of 3 stars with 60 s: no time left still gives 1, 30 s left gives 2, and all 60
            // left gives 3.
            Assert.Equal(stars, Util.GetLevelStarScore(3, levelTime, remaining));
        }

        [Fact]
        public void WrongAnswerCostFallsWithTimeReduceButStaysAtLeastOne()
        {
            SkillManager sm = Make.Skills();
            // Without TimeReduce a wrong answer costs 5 s; levels 1 to 3 cost 4, 3 and 2.
            Assert.Equal(5, Util.GetWrongReduceTime());
            int[] expected = { 4, 3, 2 };
            for (int lv = 1; lv <= 3; lv++)
            {
                Data.SetSkillLevel(SkillType.TimeReduce, lv);
                Assert.Equal(expected[lv - 1], Util.GetWrongReduceTime());
            }
            // Raising the level-3 value in the table this SkillManager holds drives the cost to
            // its floor of 1.
            sm.skillDef.dataArray[(int)SkillType.TimeReduce].Values[2] = 9;
            Assert.Equal(1, Util.GetWrongReduceTime());
        }

        [Theory]
        [InlineData(50, 50, true)]
        [InlineData(100, 0, false)]
        [InlineData(0, -100, false)]
        [InlineData(160, 0, false)]
        public void RectsIntersectOnlyWhenOverlapping(float dx, float dy, bool overlap)
        {
            // Touching edges do not count: at dx 100 or dy −100 the squares only meet, 160 leaves
            // a gap, and 50,50 overlaps by a quarter.
            Assert.Equal(overlap, Util.IsRectIntersectByOverlayMode(Make.Rect(300, 300), Make.Rect(300 + dx, 300 + dy)));
            float k = Camera.main.worldPerPixel; // camera mode: positions in world units, sizes in pixels
            Assert.Equal(overlap, Util.IsRectIntersectByCameraMode(Make.Rect(0, 0), Make.Rect(dx * k, dy * k)));
        }
    }

    public class SkillItemRulesTests : GameTest
    {
        [Theory]
        [InlineData(0, 100, 0, 5, "购买")]
        [InlineData(1, 200, 5, 10, "升级")]
        [InlineData(3, 0, 15, 15, "已满级")]
        public void PriceValueAndNextValueFollowTheLevel(int level, int price, int value, int next, string button)
        {
            // SetData writes into these fields, so each gets a bare component; the button label is
            // the Text child under the button.
            SkillItem item = new GameObject("skill").AddComponent<SkillItem>();
            item.nameText = Make.Text();
            item.descText = Make.Text();
            item.priceText = Make.Text();
            item.buyBtn = new GameObject("btn").AddComponent<Button>();
            Make.Text("label").transform.SetParent(item.buyBtn.transform);
            item.stars = Enumerable.Range(0, 3).Select(i =>
            {
                RatingStar s = new GameObject("star").AddComponent<RatingStar>();
                s.imageH = new GameObject("h").AddComponent<Image>();
                return s;
            }).ToArray();
            // AddInitTime row, max level 3: level 0 costs 100 with value 0 and next 5; level 3
            // costs 0, holds 15, and its next value repeats 15.
            item.SetData(level, Resources.Load<SkillDef>("data/SkillDef").dataArray[(int)SkillType.AddInitTime], null);
            Assert.Equal(new[] { price, value, next, 3 }, new[] { item.GetPrice(), item.GetValue(), item.GetNextValue(), item.GetLevelMax() });
            Assert.Equal(level == 3, item.IsFullLevel());
            Assert.Equal(price.ToString(), item.priceText.text);
            // The button label changes with the level, ending at the max-level text.
            Assert.Equal(button, item.buyBtn.GetComponentInChildren<Text>().text);
            // One highlighted star per level.
            Assert.Equal(level, item.stars.Count(s => s.IsHighlight()));
        }
    }

    public class ClockRulesTests : GameTest
    {
        private Clock clock;
        private ClockReceiver receiver;

        /// <summary>
        /// The receiver's object is tagged GameController so the clock's messages reach it; the
        /// clock gets its three texts and image before SetTime.
        /// </summary>
        private void Build(int seconds)
        {
            GameObject gc = new GameObject("gc");
            gc.tag = "GameController";
            receiver = gc.AddComponent<ClockReceiver>();
            clock = new GameObject("clock").AddComponent<Clock>();
            clock.timeTexts = new[] { Make.Text(), Make.Text(), Make.Text() };
            clock.clockImage = new GameObject("img").AddComponent<Image>();
            clock.SetTime(seconds);
        }

        private string Shown() { return string.Join(",", clock.timeTexts.Select(t => t.text)); }

        [Fact]
        public void SecondsSplitIntoMinutesTensAndUnits()
        {
            // 125 s shows 2 minutes, 0 tens and 5 units.
            Build(125);
            Assert.Equal("2,0,5", Shown());
        }

        [Fact]
        public void WarningAtTenSecondsTurnsTextsRedAndTellsController()
        {
            Build(11);
            clock.StartCountdown();
            // Starting from 11 s, after half a second the clock is still above 10: no warning and
            // no red.
            Engine.Run(0.5f);
            Assert.Empty(receiver.warnings);
            Assert.NotEqual(Color.red, clock.timeTexts[0].color);
            // By 1.5 s it has crossed 10: one warning carrying 10, and every digit is red.
            Engine.Run(1f);
            Assert.Equal(new[] { 10 }, receiver.warnings);
            Assert.All(clock.timeTexts, t => Assert.Equal(Color.red, t.color));
        }

        [Fact]
        public void TimeUpIsSentOnceAndAClockAtZeroDoesNotRestart()
        {
            Build(2);
            clock.StartCountdown();
            // A 2 s clock run for 4 s sends OnTimeUp once.
            Engine.Run(4f);
            Assert.Equal(1, receiver.timeUps);
            // Starting again at zero sends nothing, and the display stays at 0,0,0.
            clock.StartCountdown();
            Engine.Run(3f);
            Assert.Equal(1, receiver.timeUps);
            Assert.Equal(0, clock.GetRemainingTime());
            Assert.Equal("0,0,0", Shown());
        }
    }

    public class ContentRulesTests : GameTest
    {
        [Theory]
        [InlineData(RubbishType.RECYCLING)]
        [InlineData(RubbishType.INJURANT)]
        [InlineData(RubbishType.WET)]
        [InlineData(RubbishType.DRY)]
        [InlineData(RubbishType.UNKNOWN)]
        public void LevelDataPicksOfOneType(RubbishType type)
        {
            GameObject go = new GameObject("ld");
            // The object is inactive while LevelData is added, so rubbishDef is set before Unity
            // runs Awake and OnEnable on activation.
            go.SetActive(false);
            LevelData ld = go.AddComponent<LevelData>();
            ld.rubbishDef = Resources.Load<RubbishDef>("data/RubbishDef");
            go.SetActive(true);
            string[] concrete = { "RECYCLING", "INJURANT", "WET", "DRY" };
            for (int i = 0; i < 10; i++)
            {
                // Each call must return six picks of one type; with UNKNOWN that type may be any
                // of the four concrete ones.
                List<RubbishDefData> picks = ld.RandomDatas(type, 6);
                Assert.Equal(6, picks.Count);
                string picked = Assert.Single(picks.Select(p => p.Type).Distinct());
                if (type == RubbishType.UNKNOWN) Assert.Contains(picked, concrete);
                else Assert.Equal(type.ToString(), picked);
            }
            if (type == RubbishType.UNKNOWN) return;
            // A range's end index is inclusive whatever its start: the last item of the type is picked too.
            int end = ld.GetDataCount(type) - 1;
            Assert.Contains(ld.rubbishDef.dataArray.Last(d => d.Type == type.ToString()), ld.RandomDatas(type, 50, end - 1, end));
        }

        [Fact]
        public void VisionFadesAlongItsCurveFromTheEndOfItsLife()
        {
            // Advances game time first, so the effect is created at a non-zero time.
            Engine.Run(3);
            VisionEffect vision = new GameObject("vision").AddComponent<VisionEffect>();
            vision.fx = vision.gameObject.AddComponent<_2dxFX_Waterfall>();
            vision.anm = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
            // It lives 0.5 s, then fades along a one-second curve from 1 to 0: at 1 s alpha lies
            // between 0.3 and 0.7, and by 1.7 s the object is destroyed.
            vision.liveTime = 0.5f;
            Engine.Run(1);
            // Unity's overloaded == reports a destroyed object as null.
            Assert.False(vision == null);
            Assert.InRange(vision.fx._Alpha, 0.3f, 0.7f);
            Engine.Run(0.7f);
            Assert.True(vision == null);
        }

        [Fact]
        public void TrashInfosSplitIntoEightBlocksWithTitles()
        {
            // Same layout the trash-info dialog reads: titles at even indexes, non-blank text at
            // odd ones.
            string[] infos = GameDataHelper.GetTrashInfos();
            Assert.Equal(8, infos.Length);
            Assert.Equal(new[] { "可回收物", "有害垃圾", "湿垃圾", "干垃圾" }, new[] { infos[0], infos[2], infos[4], infos[6] });
            Assert.All(new[] { 1, 3, 5, 7 }, i => Assert.False(string.IsNullOrWhiteSpace(infos[i])));
        }

        [Fact]
        public void MyPrefsBoolsFallBackToTheirDefault()
        {
            // An unset key returns the given default, or false when none is given; a stored value
            // wins over the default.
            Assert.False(MyPrefs.GetBool("k"));
            Assert.True(MyPrefs.GetBool("k", true));
            MyPrefs.SetBool("k", false);
            Assert.False(MyPrefs.GetBool("k", true));
            MyPrefs.SetBool("k", true);
            Assert.True(MyPrefs.GetBool("k"));
        }

        [Fact]
        public void ShopMapsKnownIdsAndRefusesUnknown()
        {
            ShopDialog shop = new GameObject("shop").AddComponent<ShopDialog>();
            // Shop ids 0 to 2 map to EYE, TIME and LIFE in order; any other id throws.
            Assert.Equal(new[] { ItemType.EYE, ItemType.TIME, ItemType.LIFE }, new[] { 0, 1, 2 }.Select(shop.GetItemType));
            Assert.ThrowsAny<Exception>(() => shop.GetItemType(3));
        }

        [Fact]
        public void DebitsRefusedWhenShortAndAllowedWhenEqual()
        {
            Data.SetGold(5);
            // A debit larger than the balance is refused and changes nothing, while an equal debit
            // empties it; items follow the same rule.
            Assert.False(CurrencyController.DebitBalance(6));
            Assert.Equal(5, CurrencyController.GetBalance());
            Assert.True(CurrencyController.DebitBalance(5));
            Assert.Equal(0, CurrencyController.GetBalance());
            ItemController.SetBalance(ItemType.TIME, 2);
            Assert.False(ItemController.DebitBalance(ItemType.TIME, 3));
            Assert.Equal(2, ItemController.GetItem(ItemType.TIME));
            Assert.True(ItemController.DebitBalance(ItemType.TIME, 2));
            Assert.Equal(0, ItemController.GetItem(ItemType.TIME));
        }
    }

    public class AlgorithmRulesTests
    {
        [Fact]
        public void ShufflesArePermutationsAndSamplingKeepsM()
        {
            List<int> input = Enumerable.Range(0, 20).ToList();
            for (int i = 0; i < 20; i++)
            {
                List<int> a = input.ToList(), b = input.ToList();
                // Sorting each result back must give the input, so every shuffle is a permutation.
                MyAlgorithm.FisherYatesShuffle(a);
                MyAlgorithm.KnuthDurstenfeldShuffle(b);
                // InsideOutAlgorithm returns a new list; the next check shows the input kept its
                // order through all three calls.
                List<int> c = MyAlgorithm.InsideOutAlgorithm(input);
                foreach (List<int> shuffled in new[] { a, b, c }) Assert.Equal(input, shuffled.OrderBy(x => x));
                Assert.Equal(Enumerable.Range(0, 20), input);
                // Reservoir sampling keeps 5 distinct members of the input.
                List<int> sample = MyAlgorithm.ReservoirSampling(input, 5);
                Assert.Equal(5, sample.Distinct().Count());
                Assert.All(sample, x => Assert.Contains(x, input));
            }
        }

        [Theory]
        [InlineData("hello")]
        [InlineData("垃圾分类：可回收物、有害垃圾")]
        [InlineData("{\"gold\":10,\"名\":\"湿垃圾\"}")]
        public void AesAndDesRoundTrip(string plain)
        {
            // The round trips cover ASCII, Chinese text and JSON like the save files; each
            // ciphertext must differ from its plain text.
            string aes = MyCryptography.AES.AESEncrypt(plain), des = MyCryptography.DES.DESEncrypt(plain);
            Assert.NotEqual(plain, aes);
            Assert.NotEqual(plain, des);
            Assert.Equal(plain, MyCryptography.AES.AESDecrypt(aes));
            Assert.Equal(plain, MyCryptography.DES.DESDecrypt(des));
        }
    }

    public class DialogRulesTests : GameTest
    {
        /// <summary>
        /// xUnit makes a new instance per test, so both counters start at 0 each time.
        /// </summary>
        private int opened, closed;

        private DialogController Controller()
        {
            // One slot per DialogType, filled only for Pause and YesNo; CommonDialog gets its
            // title and message as children.
            BaseDialog[] prefabs = new BaseDialog[Enum.GetValues(typeof(DialogType)).Length];
            using (Engine.BuildPrefab())
            {
                prefabs[(int)DialogType.Pause] = new GameObject("Pause", typeof(RectTransform)).AddComponent<PauseDialog>();
                CommonDialog yesNo = new GameObject("YesNo", typeof(RectTransform)).AddComponent<CommonDialog>();
                yesNo.title = Make.Text("title").gameObject;
                yesNo.message = Make.Text("message").gameObject;
                yesNo.title.transform.SetParent(yesNo.transform);
                yesNo.message.transform.SetParent(yesNo.transform);
                prefabs[(int)DialogType.YesNo] = yesNo;
            }
            DialogController dc = new GameObject("dc").AddComponent<DialogController>();
            dc.dialogParent = new GameObject("canvas", typeof(RectTransform)).transform;
            dc.dialogs = prefabs;
            // The counters record the controller's open and close callbacks.
            dc.onDialogsOpened = () => opened++;
            dc.onDialogsClosed = () => closed++;
            return dc;
        }

        [Fact]
        public void OpenedAndClosedFireOnceAcrossTwoStackedDialogs()
        {
            DialogController dc = Controller();
            dc.ShowDialog(DialogType.Pause, DialogShow.STACK);
            dc.ShowYesNoDialog("t", "m", null, null, DialogShow.STACK);
            // Stacked, both dialogs are children of the parent at the same time.
            Assert.Equal(2, dc.dialogParent.childCount);
            dc.CloseCurrentDialog();
            // Closing the top dialog of two fires nothing; the close callback fires once, when the
            // last dialog closes, and the open callback fired once for the pair.
            Assert.Equal(0, closed);
            dc.CloseCurrentDialog();
            Assert.Equal(new[] { 1, 1 }, new[] { opened, closed });
            Assert.False(dc.IsDialogShowing());
        }

        [Fact]
        public void YesCallbackClosingAllLeavesNothingForTheDialogsOwnClose()
        {
            DialogController dc = Controller();
            dc.ShowDialog(DialogType.Pause, DialogShow.STACK);
            CommonDialog yn = dc.ShowYesNoDialog("t", "m", () => DialogController.instance.CloseAllDialog(), null, DialogShow.STACK);
            // The yes callback closes every dialog, and the YesNo dialog's own close that follows
            // finds nothing open, so closed stays 1.
            yn.OnYesClick();
            Assert.Equal(new[] { 1, 1 }, new[] { opened, closed });
            Assert.False(dc.IsDialogShowing());
        }
    }
}
