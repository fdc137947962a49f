/*
 * Runs one level of the rubbish-sorting game in two modes: in SORT mode the player drags each item
 * onto the trash can of its type, and in any other mode the player taps items whose type matches
 * the current quest. Start builds the level from a saved memo or from fresh quest data, then shows
 * a quest hint while input is blocked. OnLevelQuestHintFinished starts the clock and unblocks
 * input. Correct answers go through Fly2Trashcan and a delayed CheckQuestStatus, which moves to
 * the next quest or calls OnLevelClear. Dialog callbacks pause the clock, and the level state is
 * saved as a memo on pause or quit and cleared on clear or restart.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sister.Common;
using UnityEngine.SceneManagement;

public class GameController : BaseController
{
    /// <summary>
    /// Inspector references that the methods below use without null checks, so the scene must
    /// assign every one.
    /// </summary>
    public Canvas _canvas;
    public GameObject protectiveScreen;

    /// <summary>
    /// GuideUseItemIfNeed highlights element 0 as the EYE item, so this array must not be empty.
    /// </summary>
    public Item[] _items;
    /// <summary>
    /// GetLevelItemData indexes dataArray by (int)ItemType, so its entries must follow that enum's
    /// order.
    /// </summary>
    public ShopItemDef shopItemDef;
    /// <summary>
    /// GetTrashCan and the sort tutorial index this by (int)RubbishType, so its order must follow
    /// that enum. GetCollisionTrashCan also scans it front to back.
    /// </summary>
    public TrashCan[] trashCans;
    /// <summary>
    /// These are the fly targets. GetTrashCanPoint maps types to them with a fixed switch rather
    /// than by enum value, so at least four entries are needed.
    /// </summary>
    public Transform[] trachCanPoints;
    public TrashCanGuide trashCanGuide;
    public RubbishContainer rubbishContainer;

    /// <summary>
    /// This is true while any dialog is open. Update ignores drag input then, and the dialog
    /// callbacks check it so the game is not paused or resumed twice.
    /// </summary>
    private bool _isGamePausing = false;
    /// <summary>
    /// This latches once OnLevelClear runs. Further delayed CheckQuestStatus calls then pay no
    /// second reward, and pause or quit no longer saves a memo.
    /// </summary>
    private bool _isLevelClear = false;
    /// <summary>
    /// This is the drag state for SORT mode. It is set on pointer down with the position to return
    /// to after a miss, and cleared on pointer up.
    /// </summary>
    private RubbishItem _curSelectedRubbishItem;
    private Vector3 itemOriginPos;
    private int itemOriginSiblingIndex;
    /// <summary>
    /// This holds the last overlap found during a drag and only drives the trash can guide.
    /// </summary>
    private TrashCan _collisionTranshCan = null;


    //---levelparams---
    private LevelQuest _levelQuest;



    public GoldBalance goldBalance;
    public Clock _clock;
    public Text levelText;

    public Text questText;
    public Text questCountText;

    public TouchHint touchHint;

    /// <summary>
    /// This is true when Start rebuilt the level from a memo. ShowAddTimeEffect then skips the
    /// skill's bonus time, so the bonus is given on a fresh start only, not again on each resume.
    /// </summary>
    private bool isRestoredLevel = false;

    // Start is called before the first frame update
    protected override void Start()
    {
        // InitData must run first, because it resolves curLevel and _levelQuest, which the clock
        // time and level build below read.
        base.Start();
        InitData();
        PrintBaseInfo();
        // hiden hint at game start.
        touchHint.HideTouchHint(true);
        // A memo for this mode means the level was interrupted. Its remaining time and item
        // positions are restored, and the falling intro is skipped.
        LevelMemo levelMemo = DataManager.GetInstance().GetData().GetLevelMemo(GameState.curMode);
        if (levelMemo != null) {
            isRestoredLevel = true;
            _clock.SetTime(levelMemo.timeRemaining);
            CreateLevelFromMemo(levelMemo);
            Invoke("ShowQuestHint", 0.1f);
        } else {
            // On a fresh level the clock starts at the quest's full time limit.
            _clock.SetTime(_levelQuest.time);
            CreateLevel();
            // Items are built hidden and shown after 0.1 s, then they fall. The looping fall sound
            // starts 0.3 s after they are shown and stops in the fall callback, which also queues
            // the quest hint.
            rubbishContainer.Show(false);
            // rubbish falling.
            Timer.Schedule(this, 0.1f, () => {
                rubbishContainer.Show(true);
                Timer.Schedule(this, 0.3f, () => {
                    Sound.instance.PlayLooping(Sound.Others.RubbishFall, 1.0f);
                });
                rubbishContainer.RubbishItemsFall(() => {
                    Debug.Log("垃圾下落结束。");
                    Sound.instance.StopLooping();
                    Invoke("ShowQuestHint", 0.1f);
                    rubbishContainer.RemoveAutoPositionComponent();
                });
            });
        }

        // The counter is written at once. In SORT mode it reads the container's unsorted count,
        // which the freshly built items already give.
        UpdateQuestText();
        // Once the memo is used it is removed, so only a later pause, quit or pause-button press
        // stores a new one.
        ClearLevelMemo();
        // The protective screen blocks input until OnLevelQuestHintFinished enables it.
        EnableInput(false);
        // Opening any dialog pauses the game and clock, and closing the dialogs resumes them.
        DialogController.instance.onDialogsOpened = OnDialogsOpened;
        DialogController.instance.onDialogsClosed = OnDialogsClosed;
    }

    private void InitData() {
        // A level of 0 means "continue": the next level after the last one saved for this mode.
        // Example: saved level 7 gives level 8. It is set first, so the quest below is that level's.
        if (GameState.curLevel == 0) {
            GameState.curLevel = DataManager.GetInstance().GetData().GetLevel(GameState.curMode) + 1;
        }
        // This is the same lookup as in Start. A memo's quest object is used instead of a newly
        // generated one, which keeps its counts and curQuestIndex.
        LevelMemo levelMemo = DataManager.GetInstance().GetData().GetLevelMemo(GameState.curMode);
        if (levelMemo != null) {
            _levelQuest = levelMemo.levelQuest;
        } else {
            _levelQuest = GameDataHelper.GetLevelQuest(GameState.curMode, GameState.curLevel);
        }
        levelText.text = Util.GetLevelText(GameState.curLevel);
        Debug.Log("level = " + GameState.curLevel + ", type = " + GameState.curMode.ToString());
    }

    /// <summary>
    /// Logs the screen resolution and the canvas scale factor; no state changes.
    /// </summary>
    private void PrintBaseInfo() {
        Debug.Log("-------------------Base Info------------------");
        Debug.Log(string.Format("屏幕分辨率：{0}x{1}", Screen.width, Screen.height));
        Debug.Log("_canvas.scaleFactor = " + _canvas.scaleFactor);
        Debug.Log("----------------------------------------------");
    }

    private bool IsSortMode() {
        return GameState.curMode == GameMode.SORT;
    }

    /// <summary>
    /// SORT mode shows sorted/total, where sorted is the quest target total minus the unsorted
    /// items. For example, 12 targets with 5 unsorted gives 7/12. The other mode shows the current
    /// quest's type name and that quest's own count and target.
    /// </summary>
    private void UpdateQuestText() {
        if (IsSortMode()) {
            questText.text = "分类全部垃圾";
            questCountText.text = string.Format("{0}/{1}", _levelQuest.GetQuestTargetTotal() - rubbishContainer.GetUnSortedRubbishCount(), _levelQuest.GetQuestTargetTotal());
        } else {
            Quest curQuest = _levelQuest.GetCurQuest();
            questText.text = Util.RubbishType2Name(curQuest.type);
            questCountText.text = string.Format("{0}/{1}", curQuest.curCount, curQuest.targetCount);
        }
    }

    private void HintQuestText() {
        // nothing now.
    }

    /// <summary>
    /// Draws targetCount random items of each quest's type. In QUEST mode it then pads with UNKNOWN
    /// items up to showItemCount: quests of 3 and 4 with showItemCount 12 add 5 fillers, and none
    /// are added if the quest total already reaches it. The result is shuffled before it is
    /// returned.
    /// </summary>
    private List<RubbishDefData> GetLevelRandomRubbishes(GameMode mode, LevelQuest lq) {
        List<RubbishDefData> rubbishes = new List<RubbishDefData>();
        foreach (var quest in lq.quests) {
            rubbishes.AddRange(LevelData.instance.RandomDatas(quest.type, quest.targetCount));
        }
        if (mode == GameMode.QUEST) {
            // add unknown rubbish 
            while (rubbishes.Count < lq.showItemCount) {
                rubbishes.Add(LevelData.instance.RandomData(RubbishType.UNKNOWN));
            }
        }
        rubbishes = Util.RandomSort(rubbishes);
        return rubbishes;
    }

    /// <summary>
    /// Rebuilds each saved item from its id through LevelData, copying its name, type, description
    /// and texture, then puts it back at its saved world position. The auto-position component is
    /// removed first, as the falling path does once items have landed.
    /// </summary>
    private void CreateLevelFromMemo(LevelMemo levelMemo) {
        // clearn templete rubbishes
        rubbishContainer.RemoveAllRubbishes();
        rubbishContainer.RemoveAutoPositionComponent();
        RubbishMemo rm;
        RubbishDefData data;
        for (int i = 0; i < levelMemo.rubbishes.Count; i++) {
            rm = levelMemo.rubbishes[i];
            data = LevelData.instance.GetDataById(rm.id);
            RubbishItem rubbishItem = Instantiate(Prefabs.instance.rubbishItem);
            rubbishItem._id = rm.id;
            rubbishItem._name = data.Name;
            rubbishItem._type = Util.RubbishTypeByName(data.Type);
            rubbishItem._desc = data.Desc;
            rubbishItem._texture = data.Texture;
            rubbishItem.SetImageById();
            Transform trans = rubbishItem.transform;
            // set parent must before transform.position
            trans.SetParent(rubbishContainer.transform);
            trans.localScale = Vector3.one;
            trans.position = rm.pos;
        }
    }

    /// <summary>
    /// Builds fresh items in list order. No position is set here, so the placement is left to the
    /// container.
    /// </summary>
    private void CreateLevel() {
        // clearn templete rubbishes
        rubbishContainer.RemoveAllRubbishes();
        List<RubbishDefData> rubbishes = GetLevelRandomRubbishes(GameState.curMode, _levelQuest);
        RubbishDefData data;
        for (int i = 0; i < rubbishes.Count; i++) {
            data = rubbishes[i];
            RubbishItem rubbishItem = Instantiate(Prefabs.instance.rubbishItem);
            rubbishItem._id = data.Id;
            rubbishItem._name = data.Name;
            rubbishItem._type = Util.RubbishTypeByName(data.Type);
            rubbishItem._desc = data.Desc;
            rubbishItem._texture = data.Texture;
            rubbishItem.SetImageById();
            Transform trans = rubbishItem.transform;
            trans.SetParent(rubbishContainer.transform);
            trans.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Toggles the hint object directly. The pointer handlers call TouchHint's own show and hide
    /// methods instead.
    /// </summary>
    private void ShowTouchHint(string text) {
        touchHint.gameObject.SetActive(true);
        touchHint.SetText(text);
    }

    private void HideTouchHint() {
        touchHint.gameObject.SetActive(false);
    }

    /// <summary>
    /// Marks the current quest as started, blocks input and spawns the hint panel at the canvas
    /// centre. CheckQuestStatus uses the started flag so each quest's hint is shown only once.
    /// </summary>
    private void ShowQuestHint() {
        _levelQuest.GetCurQuest().isStart = true;
        EnableInput(false);
        // 重启暂停倒计时
        if (_levelQuest.GetFinishedCount() > 0) {
            _clock.PauseCountdown();
        }
        QuestHint h = Instantiate(Prefabs.instance.questHint);
        h.transform.SetParent(_canvas.transform);
        h.transform.localScale = Vector3.one;
        h.transform.localPosition = new Vector3(0, 0, 0);
        if (IsSortMode()) {
            h.hintText.text = "请分类所有垃圾";
        }
        else {
            h.hintText.text = Util.GetQuestDesc(_levelQuest.GetCurQuest());
        }
        Sound.instance.Play(Sound.Others.QuestHint, 1.0f);
    }

    /// <summary>
    /// Grants the AddInitTime skill's seconds once per fresh level and shows a floating effect. It
    /// is skipped for a resumed level or when the skill value is 0.
    /// </summary>
    private void ShowAddTimeEffect() {
        if (isRestoredLevel) {
            Debug.Log("是存档恢复关卡， 不展示提示特效！");
            return;
        }
        int addTime = SkillManager.instance.GetSkillValue(SkillType.AddInitTime);
        if (addTime == 0) {
            Debug.Log("addTime == 0， 不展示提示特效！");
            return;
        }
        AddTimeEffect te = Instantiate(Prefabs.instance.addTimeEffect, _canvas.transform);
        te.transform.localScale = Vector3.one;
        te.transform.localPosition = Vector3.zero;
        te.SetTime(addTime);
        _clock.AddTime(addTime);
    }

    /// <summary>
    /// Starts the countdown unless a dialog is showing, in which case the dialog-close callback
    /// starts it. It then refreshes the counter and unblocks input. Only after the first quest's
    /// hint does it grant bonus time and run the one-off tutorials, each of which checks its own
    /// level number and saved flag.
    /// </summary>
    public void OnLevelQuestHintFinished() {
        Debug.Log("GameController-OnLevelQuestHintFinished()");
        if (!DialogController.instance.IsDialogShowing()) {
            _clock.StartCountdown();
        }
        UpdateQuestText();
        EnableInput(true);
        if (_levelQuest.curQuestIndex == 0) {
            ShowAddTimeEffect();
            if (IsSortMode()) {
                GuideSortModeIfNeed();
            } else {
                GuideQuestModeIfNeed();
            }
            GuideTrashInfoIfNeed();
            GuideUseItemIfNeed();
        }
    }

    /// <summary>
    /// The memo is saved before the pause dialog opens, so the stored state is current while that
    /// dialog is up. The dialog-open callback pauses the clock.
    /// </summary>
    public void OnPauseClick() {
        Sound.instance.PlayButton(Sound.Button.Default);
        RecordLevelMemo();
        DialogController.instance.ShowDialog(DialogType.Pause, DialogShow.STACK);
    }

    /// <summary>
    /// In SORT mode this starts a drag: it remembers the item and its position, then moves the item
    /// last among its siblings so it draws above the rest. Update then makes it follow the pointer.
    /// </summary>
    public void OnRubbishItemEventDown(RubbishItem item) {
        touchHint.ShowTouchHint(item._name);
        if (IsSortMode()) {
            _curSelectedRubbishItem = item;
            itemOriginPos = _curSelectedRubbishItem.transform.position;
            itemOriginSiblingIndex = _curSelectedRubbishItem.transform.GetSiblingIndex();
            _curSelectedRubbishItem.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Handles taps outside SORT mode; SORT mode uses the down and up events instead. Items already
    /// sorted are ignored, so a second tap during the fly animation cannot count twice.
    /// </summary>
    public void OnRubbishItemEventClick(RubbishItem item) {
        if (!IsSortMode()) {
            Debug.Log("GameController-OnRubbishItemEventClick(): " + item._id);
            if (item.IsSorted()) {
                return;
            }
            if (IsCorrectUserAnswer(item)) {
                Sound.instance.Play(Sound.Others.Pickup, 1.0f);
                item.SetSorted(true);
                // The count rises at once, so the counter updates at once. The quest check waits 1
                // s so the fly animation can finish first.
                _levelQuest.AddCurQuestCount();
                Fly2Trashcan(item);
                UpdateQuestText();
                // check to let the fly animation finished 
                Invoke("CheckQuestStatus", 1.0f);
                // Completing the guided action ends the tutorial and stores its flag, so the
                // tutorial is not shown again.
                if (GuideController.instance.IsGuiding()) {
                    GuideController.instance.FinishGuide();
                    MyPrefs.SetBool(MyPrefs.PREFS_GUIDE_QUEST_MODE, true);
                }
            } else {
                Sound.instance.Play(Sound.Others.WrongAnswer, 1.0f);
                item.Shake();
                // A wrong answer costs time only outside a tutorial. The amount comes from
                // Util.GetWrongReduceTime and is shown at the item.
                if (!GuideController.instance.IsGuiding()) {
                    int timeReduce = Util.GetWrongReduceTime();
                    _clock.ReduceTime(timeReduce);
                    ShowWrongHint(item.transform, timeReduce);
                }
            }
        }
    }

    /// <summary>
    /// Ends a SORT-mode drag. On a can of the matching type the item is sorted and flown in. On a
    /// wrong can the can shakes, time is lost outside tutorials and the item snaps back. Dropped
    /// off every can, it just snaps back. A matching down event must have set
    /// _curSelectedRubbishItem.
    /// </summary>
    public void OnRubbishItemEventUp(RubbishItem item) {
        touchHint.HideTouchHint(false);
        trashCanGuide.HideGuide();
        if (IsSortMode()) {
            TrashCan ts = GetCollisionTrashCan(_curSelectedRubbishItem);
            if (ts != null) {
                if (ts._type == _curSelectedRubbishItem._type) {
                    Sound.instance.Play(Sound.Others.Pickup, 1.0f);
                    item.SetSorted(true);
                    Fly2Trashcan(item);
                    UpdateQuestText();
                    // check to let the fly animation finished 
                    Invoke("CheckQuestStatus", 1.0f);
                    trashCanGuide.HideGuide();
                    rubbishContainer.ResetRubbishItemAction();
                    if (GuideController.instance.IsGuiding()) {
                        GuideController.instance.FinishGuide();
                        MyPrefs.SetBool(MyPrefs.PREFS_GUIDE_SORT_MODE, true);
                    }
                } else {
                    Sound.instance.Play(Sound.Others.WrongAnswer, 1.0f);
                    ts.Shake();
                    if (!GuideController.instance.IsGuiding()) {
                        int timeReduce = Util.GetWrongReduceTime();
                        _clock.ReduceTime(timeReduce);
                        ShowWrongHint(item.transform, timeReduce);
                    }
                    // reset pos
                    _curSelectedRubbishItem.transform.position = itemOriginPos;
                }
            } else {
                _curSelectedRubbishItem.transform.position = itemOriginPos;
            }
            // Clearing the selection stops Update from moving the item.
            _curSelectedRubbishItem = null;
        }
    }

    /// <summary>
    /// Shows the skill banner and applies EYE or TIME; any other type gets only the banner, sound
    /// and analytics event. It also ends a running item tutorial and saves that tutorial's flag.
    /// </summary>
    public void OnItemUsed(Item item) {
        Debug.Log("GameController-OnItemUsed(): type = " + item.itemType.ToString());
        Sound.instance.PlayButton(Sound.Button.Default);

        ShowSkillStartEffect(item);
        if (item.itemType == ItemType.EYE) {
            UseItemEye(item);
        } else if (item.itemType == ItemType.TIME) {
            UseItemTime(item);
        }
        if (GuideController.instance.IsGuiding()) {
            GuideController.instance.FinishGuide();
            MyPrefs.SetBool(MyPrefs.PREFS_GUIDE_USE_ITEM, true);
        }
        TalkingDataUtil.OnEventUseItem(item.itemType);
    }

    /// <summary>
    /// Returns the first can, in trashCans order, whose rect overlaps the item, or null. If several
    /// cans overlap, the lower index wins.
    /// </summary>
    private TrashCan GetCollisionTrashCan(RubbishItem item) {
        TrashCan tc = null;
        for (int i = 0; i < trashCans.Length; i++) {
            tc = trashCans[i];
            if(Util.IsRectIntersectByCameraMode(item.transform as RectTransform, tc.transform as RectTransform))
            {
                return tc;
            }
        }
        return null;
    }

    /// <summary>
    /// SORT mode hints the container's first item and also lights up that item's can. The other
    /// mode hints the next item matching the current quest. If no item is found nothing is hinted,
    /// though the banner has already been shown.
    /// </summary>
    private void UseItemEye(Item item) {
        RubbishItem ri = null;
        if (IsSortMode()) {
            ri = rubbishContainer.GetFirstItem();
        } else {
            ri = rubbishContainer.GetNextAnswerItem(_levelQuest.GetCurQuest());
        }
        if (ri == null) {
            Debug.Log("未找到答案item！");
            return;
        }
        if (IsSortMode()) {
            trashCanGuide.ShowGuide(ri._type);
        }
        ri.AnswerHint();
    }

    /// <summary>
    /// Adds the fixed GameConst.ITEM_TIME_ADD seconds to the clock.
    /// </summary>
    private void UseItemTime(Item item) {
        _clock.AddTime(GameConst.ITEM_TIME_ADD);
    }

    /// <summary>
    /// Marks the mode as dead, which also stops pause and quit from saving a memo. The game-over
    /// dialog opens after 0.5 s, and an ad attempt follows at 1 s.
    /// </summary>
    public void OnTimeUp() {
        Debug.Log("GameController-TimeUp()");
        DataManager.GetInstance().GetData().SetDead(GameState.curMode, true);
        Timer.Schedule(this, 0.5f, () => {
            GameOverDialog.isFromTitle = false;
            DialogController.instance.ShowDialog(DialogType.GameOver, DialogShow.STACK);
        });
        Timer.Schedule(this, 1.0f, () => {
            MaybeShowInterstitialOrRewardVideo();
        });
        TalkingDataUtil.OnEventGameOver(GameState.curMode, GameState.curLevel);
    }

    /// <summary>
    /// Plays the warning sound and shows a centred effect with the remaining seconds that the clock
    /// passes in.
    /// </summary>
    public void OnTimeWarning(int remaining) {
        Debug.Log("GameController-OnTimeWarning()");
        Sound.instance.Play(Sound.Others.TimeWarning, 1.0f);
        ClockWarning cw = Instantiate(Prefabs.instance.clockWarning);
        cw.transform.SetParent(_canvas.transform);
        cw.transform.localScale = Vector3.one;
        cw.transform.localPosition = Vector3.zero;
        cw.SetTime(remaining);
    }

    public void OnRestartLevel() {
        // A restart starts the level afresh, so the memo recorded on pause is dropped.
        ClearLevelMemo();
        Util.ChangeScene(GameScene.GameScene);
    }

    /// <summary>
    /// The same scene reloads with curLevel one higher, so InitData loads the next level's quest.
    /// curLevel stays non-zero, so the continue rule does not apply.
    /// </summary>
    public void OnNextLevel() {
        GameState.curLevel++;
        Util.ChangeScene(GameScene.GameScene);
    }

    /// <summary>
    /// Runs 1 s after each correct answer. SORT mode clears the level once no unsorted items
    /// remain. Otherwise the level clears when all quests are done; if not, a finished quest
    /// advances to the next one, and an unstarted quest gets its hint. When several calls are
    /// pending for one quest, only the first shows the hint, because ShowQuestHint sets isStart.
    /// </summary>
    private void CheckQuestStatus() {
        if (IsSortMode()) {
            // 所有垃圾分类完毕.
            if (rubbishContainer.IsAllRubbishSorted()) {
                OnLevelClear();
            }
        } else {
            if (_levelQuest.IsFinished()) {
                OnLevelClear();
            } else {
                Quest curQuest = _levelQuest.GetCurQuest();
                if (curQuest.IsFinished()) {
                    // goto next quest
                    curQuest = _levelQuest.GotoNextQuest();
                }
                // 如果任务未开始， 则开始任务
                if (!curQuest.isStart) {
                    rubbishContainer.ResetRubbishItemAction();
                    ShowQuestHint();
                }
            }
        }
    }

    /// <summary>
    /// Guarded by _isLevelClear, so it runs once. It clears the memo, saves curLevel as the mode's
    /// progress and pauses the clock before scoring.
    /// </summary>
    private void OnLevelClear() {
        Debug.Log("GameController-OnLevelClear()");
        if (_isLevelClear) {
            return;
        }
        _isLevelClear = true;
        ClearLevelMemo();
        DataManager.GetInstance().GetData().SetLevel(GameState.curMode, GameState.curLevel);
        // show clear dialog
        _clock.PauseCountdown();
        // Gold and stars both come from the same remaining time, read after the pause, compared
        // against the level's full time, and both are stored in GameState.
        int bonus = Util.GetLevelBonusGold(_levelQuest.bonus, _levelQuest.time, _clock.GetRemainingTime());
        CurrencyController.CreditBalance(bonus);
        GameState.curLevelBonus = bonus;
        GameState.curLevelStar = Util.GetLevelStarScore(3, _levelQuest.time, _clock.GetRemainingTime());
        Timer.Schedule(this, 0.5f, () => {
            DialogController.instance.ShowDialog(DialogType.LevelClear, DialogShow.STACK);
        });
        // show interstitial or reward video
        Timer.Schedule(this, 1.0f, () => {
            MaybeShowInterstitialOrRewardVideo();
        });
    }

    /// <summary>
    /// 不应该在同一关加载插屏或者奖励视频
    /// </summary>
    private void MaybeShowInterstitialOrRewardVideo() {
        long passed = Util.Timestamp() - GameState.lastPopupAdShowTime;
        Debug.Log("MaybeShowInterstitialOrRewardVideo(), elapsedTime = " + passed);
        // A stored time of 0 means no ad has shown yet. After that, popup ads are at least
        // POPUP_AD_SHOW_INTERVAL seconds apart.
        if (GameState.lastPopupAdShowTime != 0 && passed < GameConst.POPUP_AD_SHOW_INTERVAL) {
            Debug.Log("广告展示间隔未到，不展示广告, elapsedTime = " + passed);
            return;
        }
        // With integer arguments, Range(1, 5) returns 1 to 4. So rd >= 4 picks a reward video one
        // time in four when one is available; every other case shows an interstitial.
        int rd = UnityEngine.Random.Range(1, 5);
        if (AdController.instance.HasRewardVideo() && rd >= 4) {
            AdController.instance.ShowRewardVideo();
        } else {
            AdController.instance.ShowInterstitial();
        }
        // The timestamp is taken after every attempt, so the interval restarts even if no ad
        // appeared.
        GameState.lastPopupAdShowTime = Util.Timestamp();
    }

    /// <summary>
    /// Moves the item to its type's fly point over 0.5 s while spinning it one full turn over the
    /// whole sequence; inserting at 0 runs both in parallel. On completion it plays the drop sound,
    /// shows the description, destroys the item, bounces the can and pays gold. Unity destroys
    /// objects at the end of the frame, so the item is still readable in the last lines.
    /// </summary>
    private void Fly2Trashcan(RubbishItem item) {
        Transform pos = GetTrashCanPoint(item._type);
        Sequence s = DOTween.Sequence();
        s.Append(
            item.transform.DOMove(pos.position, 0.5f));
        s.Insert(0, item.transform.DORotate(new Vector3(0, 0, -360), s.Duration(), RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
        s.OnComplete(() => {
            Sound.instance.Play(Sound.Others.Fall, 1.0f);
            // 再调用描述面板
            item.ShowSortDescText();
            Destroy(item.gameObject);
            GetTrashCan(item._type).Jump();
            FindAnswerGoldBonus(item.transform.position);
        });
    }

    private void FindAnswerGoldBonus(Vector3 start) {
        // Each correct item pays LEVEL_ONE_ANSWER_BONUS plus the FindItemGold skill value. The
        // gold is credited at once while the hint flies to the balance icon.
        int amount = GameConst.LEVEL_ONE_ANSWER_BONUS + SkillManager.instance.GetSkillValue(SkillType.FindItemGold);
        GoldBonusHint bh = Instantiate(Prefabs.instance.goldBonusHint);
        bh.transform.SetParent(_canvas.transform);
        bh.transform.localScale = Vector3.one;
        bh.transform.position = start;
        bh.SetAmount(amount);
        bh.Fly2Target(goldBalance.GetGoldIconPositon());
        CurrencyController.CreditBalance(amount);
    }

    /// <summary>
    /// Compares against the current quest only, so an item of a later quest's type counts as wrong.
    /// </summary>
    private bool IsCorrectUserAnswer(RubbishItem item) {
        return _levelQuest.GetCurQuest().type == item._type;
    }
    private void ShowWrongHint(Transform target, int time) {
        WrongHint wh = Instantiate(Prefabs.instance.wrongHint);
        wh.transform.SetParent(_canvas.transform);
        wh.transform.localScale = Vector3.one;
        wh.transform.position = target.position;
        wh.SetTimeReduce(time);
    }

    private void ShowSkillStartEffect2(Item item) {
    }

    public bool showSkillStartEffect = true;
    /// <summary>
    /// Spawns a banner with the item's shop name and icon, looked up by item type. The public
    /// showSkillStartEffect flag turns it off.
    /// </summary>
    private void ShowSkillStartEffect(Item item) {
        if (!showSkillStartEffect) {
            Debug.Log("showSkillStartEffect == false,不显示技能发动效果！");
            return;
        }
        SkillStartEffect effect = Instantiate(Prefabs.instance.skillStartEffect);
        effect.transform.localScale = Vector3.one;
        effect.transform.position = Vector3.zero;
        ShopItemDefData itemDefData = GetLevelItemData(item.itemType);
        effect.SetSkillName(itemDefData.Name);
        effect.SetIcon(itemDefData.Texture);
    }

    private ShopItemDefData GetLevelItemData(ItemType type) {
        return shopItemDef.dataArray[(int)type];
    }

    public Transform GetTrashCanPoint(RubbishType type) {
        switch (type) {
            case RubbishType.DRY: return trachCanPoints[1];
            case RubbishType.INJURANT: return trachCanPoints[3];
            case RubbishType.RECYCLING: return trachCanPoints[0];
            case RubbishType.WET: return trachCanPoints[2];
            // Any other type falls back to point 0.
            default: return trachCanPoints[0];
        }
    }

    public TrashCan GetTrashCan(RubbishType type) {
        return trashCans[(int)type];
    }

    private void EnableInput(bool enable) {
        // The protective screen is active exactly while input is disabled.
        protectiveScreen.SetActive(!enable);
    }

    /// <summary>
    /// Only drives SORT-mode dragging, and only while the game is not paused and an item is
    /// selected. A touch takes priority over the mouse. Z is reset to 0 because ScreenToWorldPoint
    /// would otherwise carry the camera's depth.
    /// </summary>
    private void Update() {
        if (_isGamePausing) return;
        if (GameState.curMode != GameMode.SORT || _curSelectedRubbishItem == null) {
            return;
        }
        // Touch on Mobile
        if (Input.touchCount > 0) {
            Vector3 targetPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            targetPosition.z = 0;

            _curSelectedRubbishItem.transform.position = targetPosition;

            ShowOrHideTrashCanGuide();
        }
        // Mouse click on PC
        else if (Input.GetMouseButton(0)) {
            Vector3 targetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            targetPosition.z = 0;

            _curSelectedRubbishItem.transform.position = targetPosition;
            ShowOrHideTrashCanGuide();
        }
    }

    /// <summary>
    /// On each frame of a drag, this shows the guide for the can under the item or hides it when
    /// there is none.
    /// </summary>
    private void ShowOrHideTrashCanGuide() {
        _collisionTranshCan = GetCollisionTrashCan(_curSelectedRubbishItem);
        if (_collisionTranshCan != null) {
            trashCanGuide.ShowGuide(_collisionTranshCan._type);
        }
        else {
            trashCanGuide.HideGuide();
        }
    }


    private void OnDialogsOpened() {
        // The flag check means several dialogs opening pauses the game only once.
        if (!_isGamePausing) {
            PauseGame();
        }
    }

    private void OnDialogsClosed() {
        // This resumes only if the game was paused through the dialog callback.
        if (_isGamePausing) {
            ResumeGame();
        }
    }

    private void OnGuideShow() {
        _clock.PauseCountdown();
    }

    private void OnGuideClosed() {
        _clock.StartCountdown();
    }

    private void PauseGame() {
        _isGamePausing = true;
        _clock.PauseCountdown();
    }

    private void ResumeGame() {
        _isGamePausing = false;
        _clock.StartCountdown();
    }

    /// <summary>
    /// Runs on level 1 only, and only until its flag is saved. It highlights the next matching
    /// item, and the flag is saved when the player taps it correctly.
    /// </summary>
    private void GuideQuestModeIfNeed() {
        if (GameState.curLevel != 1 || MyPrefs.GetBool(MyPrefs.PREFS_GUIDE_QUEST_MODE, false)) {
            return;
        }
        GuideController.instance.GuideTargetHighlight(rubbishContainer.GetNextAnswerItem(_levelQuest.GetCurQuest()).gameObject, "根据任务要求，点击对应分类的垃圾。");
    }

    /// <summary>
    /// Runs on level 1 only. It shows a drag from the next item of the current quest to the can
    /// indexed by that item's type; the flag is saved on the correct drop.
    /// </summary>
    private void GuideSortModeIfNeed() {
        if (GameState.curLevel != 1 || MyPrefs.GetBool(MyPrefs.PREFS_GUIDE_SORT_MODE, false)) {
            return;
        }
        RubbishItem ri = rubbishContainer.GetNextAnswerItem(_levelQuest.GetCurQuest());
        GuideController.instance.GuideSortMode(ri.gameObject, trashCans[(int)ri._type].gameObject, "将垃圾拖到对应的垃圾桶里");
    }

    /// <summary>
    /// Runs on level 2 only. GetComponentInChildren includes the object itself, so the highlighted
    /// rect may be the can's own.
    /// </summary>
    private void GuideTrashInfoIfNeed() {
        if (GameState.curLevel != 2 || MyPrefs.GetBool(MyPrefs.PREFS_GUIDE_TRASH_INFO, false)) {
            return;
        }
        GuideController.instance.GuideTargetHighlight(trashCans[0].GetComponentInChildren<RectTransform>().gameObject, "点击垃圾桶查看垃圾分类说明。");
    }

    /// <summary>
    /// Runs on level 3 only. It gives one EYE item if none are held, so the tutorial can be
    /// followed, and saves its flag at once rather than waiting for the item to be used.
    /// </summary>
    private void GuideUseItemIfNeed() {
        if (GameState.curLevel != 3 || MyPrefs.GetBool(MyPrefs.PREFS_GUIDE_USE_ITEM, false)) {
            return;
        }
        if (DataManager.GetInstance().GetData().GetItemCount(ItemType.EYE) == 0) {
            ItemController.CreditBalance(ItemType.EYE, 1);
        }
        GuideController.instance.GuideTargetHighlight(_items[0].gameObject, "使用道具【放大镜】,自动找到下一个目标。");
        MyPrefs.SetBool(MyPrefs.PREFS_GUIDE_USE_ITEM, true);
    }

    /// <summary>
    /// Captures the remaining time, the quest object with its progress, and the container's item
    /// memo.
    /// </summary>
    private LevelMemo GenerateLevelMemo() {
        return new LevelMemo() {
            timeRemaining = _clock.GetRemainingTime(),
            levelQuest = _levelQuest,
            rubbishes=rubbishContainer.GetMemo()
        };
    }

    private void RecordLevelMemo() {
        Debug.Log("GameController-RecordLevelMemo()");
        DataManager.GetInstance().GetData().SetLevelMemo(GameState.curMode, GenerateLevelMemo());
    }

    private void ClearLevelMemo() {
        Debug.Log("GameController-ClearLevelMemo()");
        DataManager.GetInstance().GetData().SetLevelMemo(GameState.curMode, null);
    }

    /// <summary>
    /// Saves a memo on backgrounding unless the level is cleared or lost, so the next Start resumes
    /// the level.
    /// </summary>
    protected override void OnApplicationPause(bool pause) {
        // record level memo
        if (pause && !_isLevelClear && !DataManager.GetInstance().GetData().IsDead(GameState.curMode)) {
            RecordLevelMemo();
        }
        base.OnApplicationPause(pause);
    }

    protected override void OnApplicationQuit() {
        // record level memo
        if (!_isLevelClear && !DataManager.GetInstance().GetData().IsDead(GameState.curMode)) {
            RecordLevelMemo();
        }
        base.OnApplicationQuit();
    }
}
