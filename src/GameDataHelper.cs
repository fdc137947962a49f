/*
 * Builds level definitions from a difficulty table and loads the trash-category info text. A level
 * number maps to a grade from 0 to 9 through the DIFFICULTY_LEVEL thresholds. GetBaseLevelQuest
 * reads time, bonus and item count at that grade. The mode-specific builders then add fixed quests
 * for grades 0–2 or random ones from RandomQuests for higher grades, and call Verify.
 * GetTrashInfos loads the text asset once and caches its blocks in a static field.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Sister.Common;
using UnityEngine;

class GameDataHelper
{
    /// <summary>
    /// The four arrays are parallel and indexed by grade, so they must keep the same length of 10.
    /// Level 25, for example, is grade 4: 40 s, 30 gold and 18 shown items.
    /// </summary>
    static int[] DIFFICULTY_LEVEL = {1, 3, 5, 10, 20, 30, 50, 70, 90, 100};
    static int[] DIFFICULTY_TIME = {60, 55, 50, 45, 40, 35, 30, 25, 20, 15};
    static int[] DIFFICULTY_BONUS = {10, 15, 20, 25, 30, 35, 40, 45, 50, 55};
    static int[] DIFFICULTY_SHOW_ITEM_COUNT = {5, 10, 12, 15, 18, 20, 23, 25, 28, 30};
    /// <summary>
    /// Stays null until the first GetTrashInfos call, and then holds the split blocks for the rest
    /// of the run.
    /// </summary>
    private static string[] sTrashInfos = null;

    public static string[] GetTrashInfos()
    {
        if (sTrashInfos == null)
        {
            string allText = Resources.Load<TextAsset>("data/TrashInfos").text;
            Debug.Log(allText);
            // The separator is a blank line with CRLF endings; a file saved with LF-only endings
            // comes back as one block. TrashInfoDialog reads indices 0–7, so at least eight blocks
            // are expected.
            string[] str = Regex.Split(allText, "\r\n\r\n");
            Debug.Log("str条数: " + str.Length);
            sTrashInfos = str;
        }

        return sTrashInfos;
    }

    /// <summary>
    /// 获取关卡数据 LevelQuest
    /// </summary>
    public static LevelQuest GetLevelQuest(GameMode mode, int level)
    {
        return mode == GameMode.SORT ? GetSortModeLevelQuest(level) : GetQuestModeLevelQuest(level);
    }

    /// <summary>
    /// 返回当前关卡的难度
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    static int GetDifficulty(int level)
    {
        // Scans from the highest threshold down and returns the first index whose threshold is at
        // or below the level. Level 25 skips 30 and matches 20, giving 4; level 100 or more gives
        // 9.
        for (int i = DIFFICULTY_LEVEL.Length - 1; i >= 0; i--)
        {
            if (level >= DIFFICULTY_LEVEL[i])
            {
                return i;
            }
        }

        // Levels below 1, such as level 0 right after a reset, fall through to grade 0.
        return 0;
    }

    /// <summary>
    /// 获取基础的关卡数据
    /// </summary>
    /// <returns></returns>
    static LevelQuest GetBaseLevelQuest(GameMode mode, int level)
    {
        int grade = GetDifficulty(level);

        Debug.Log("关卡: " + level + ",难度等级grade = " + grade);

        LevelQuest lq = new LevelQuest(mode);

        // Both modes read the same three tables at the grade.
        if (mode == GameMode.SORT)
        {
            lq.time = DIFFICULTY_TIME[grade];
            lq.bonus = DIFFICULTY_BONUS[grade];
            lq.showItemCount = DIFFICULTY_SHOW_ITEM_COUNT[grade];
        }
        else
        {
            lq.time = DIFFICULTY_TIME[grade];
            lq.bonus = DIFFICULTY_BONUS[grade];
            lq.showItemCount = DIFFICULTY_SHOW_ITEM_COUNT[grade];
        }

        return lq;
    }

    /// <summary>
    /// 根据关卡获取关卡数据 - 快速找垃圾 - LevelQuest
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static LevelQuest GetQuestModeLevelQuest(int level)
    {
        LevelQuest lq = GetBaseLevelQuest(GameMode.QUEST, level);

        int grade = GetDifficulty(level);

        // Grades 0–2 use fixed quest lists; higher grades draw random types and counts, with more
        // of both as the grade rises.
        if (grade == 0)
        {
            lq.Add(new Quest(RubbishType.INJURANT, 2));
        }
        else if (grade == 1)
        {
            lq.Add(new Quest(RubbishType.WET, 2));
            lq.Add(new Quest(RubbishType.INJURANT, 2));
        }
        else if (grade == 2)
        {
            lq.Add(new Quest(RubbishType.DRY, 3));
            lq.Add(new Quest(RubbishType.WET, 3));
        }
        else if (grade == 3)
        {
            lq.quests = RandomQuests(2, 8);
        }
        else if (grade == 4)
        {
            lq.quests = RandomQuests(2, 10);
        }
        else if (grade == 5)
        {
            lq.quests = RandomQuests(2, 12);
        }
        else if (grade == 6)
        {
            lq.quests = RandomQuests(2, 14);
        }
        else if (grade == 7)
        {
            lq.quests = RandomQuests(3, 16);
        }
        else if (grade == 8)
        {
            lq.quests = RandomQuests(3, 18);
        }
        else
        {
            // Only grade 9 reaches here, since GetDifficulty never returns more than 9.
            lq.quests = RandomQuests(4, 20);
        }

        // Runs after the quest list is final, so it sees either the added or the replaced quests.
        lq.Verify();

        return lq;
    }

    /// <summary>
    /// 根据关卡获取关卡数据 - 寻宝模式 - LevelQuest
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static LevelQuest GetSortModeLevelQuest(int level)
    {
        var lq = GetBaseLevelQuest(GameMode.SORT, level);

        int grade = GetDifficulty(level);

        if (grade == 0)
        {
            lq.Add(new Quest(RubbishType.DRY, 3));
            lq.Add(new Quest(RubbishType.WET, 2));
        }
        else if (grade == 1)
        {
            lq.Add(new Quest(RubbishType.WET, 3));
            lq.Add(new Quest(RubbishType.INJURANT, 2));
            lq.Add(new Quest(RubbishType.RECYCLING, 3));
        }
        else if (grade == 2)
        {
            lq.Add(new Quest(RubbishType.INJURANT, 3));
            lq.Add(new Quest(RubbishType.RECYCLING, 4));
            lq.Add(new Quest(RubbishType.WET, 3));
        }
        else if (grade == 3)
        {
            // From grade 3 up, sort mode always uses four types and only the total grows.
            lq.quests = RandomQuests(4, 10);
        }
        else if (grade == 4)
        {
            lq.quests = RandomQuests(4, 12);
        }
        else if (grade == 5)
        {
            lq.quests = RandomQuests(4, 15);
        }
        else if (grade == 6)
        {
            lq.quests = RandomQuests(4, 18);
        }
        else if (grade == 7)
        {
            lq.quests = RandomQuests(4, 20);
        }
        else if (grade == 8)
        {
            lq.quests = RandomQuests(4, 25);
        }
        else if (grade == 9)
        {
            lq.quests = RandomQuests(4, 28);
        }
        else
        {
            lq.quests = RandomQuests(4, 30);
        }

        lq.Verify();

        return lq;
    }

    /// <summary>
    /// Pairs the i-th random type with the i-th count. How totalCount is split into counts comes
    /// from Util.Random2Array, and the loop takes its length from the types array.
    /// </summary>
    static List<Quest> RandomQuests(int typeCount, int totalCount)
    {
        RubbishType[] types = Util.RandomRubbishTypes(typeCount);
        int[] counts = Util.Random2Array(totalCount, typeCount);

        List<Quest> questList = new List<Quest>();

        for (int i = 0; i < types.Length; i++)
        {
            questList.Add(new Quest(types[i], counts[i]));
        }

        return questList;
    }
}
