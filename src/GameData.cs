/*
 * Player progress data: gold, current and highest level for each of the two modes, item and skill
 * counts keyed by enum name, statistics, death flags, timestamps and per-mode LevelMemo snapshots
 * for resuming. Every per-mode accessor treats GameMode.SORT as one slot and any other mode as the
 * quest slot. SetLevel keeps the highest level from ever falling. ResetLevelAndRevive combines
 * clearing the death flag, the memo and the current level.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class GameData {

    public int levelQuest; // 当前关卡（quest）
    public int levelQuestHighest; // 历史关卡（quest）
    public int levelSort; // 当前关卡（sort）
    public int levelSortHighest; // 历史关卡（sort）
    public int gold; // 当前金币

    /// <summary>
    /// Keys are ItemType names from ToString(), and a missing key reads as 0 in GetItemCount.
    /// </summary>
    public Dictionary<string, int> itemDict = new Dictionary<string, int>(); // 道具 <key, value>
    /// <summary>
    /// Keys are SkillType names from ToString(), and a missing key reads as level 0.
    /// </summary>
    public Dictionary<string, int> skillDict = new Dictionary<string, int>(); // 技能 <key, value>

    // 统计数据
    public StatisticsData statisticsData = new StatisticsData();

    public bool isDeadQuest; // 奎斯特玩家挂了吗？
    public bool isDeadSort; // 寻宝玩家挂了吗？

    public double lastStartTime; // 最近一次启动游戏的时间

    public double lastOfflineTime; // 上一次离线的时间

    /// <summary>
    /// 关卡数据备忘录，断线重连时使用。（quest）
    /// </summary>
    public LevelMemo levelMemoQuest;

    /// <summary>
    /// 关卡数据备忘录，断线重连时使用。（sort）
    /// </summary>
    public LevelMemo levelMemoSort;

    #region 金币

    /// <summary>
    /// 获取金币数量
    /// </summary>
    /// <returns></returns>
    public int GetGold()
    {
        return gold;
    }

    /// <summary>
    /// 设置金币数量
    /// </summary>
    /// <param name="gold"></param>
    public void SetGold(int gold)
    {
        this.gold = gold;
    }

    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="amount"></param>
    public void IncreaseGold(int amount)
    {
        // A negative amount subtracts gold, but only positive amounts add to goldTotal. For
        // example, gold 30 with amount -50 gives -20, which is clamped to 0, and goldTotal is
        // unchanged.
        gold += amount;

        if (amount > 0)
        {
            statisticsData.goldTotal += amount;
        }

        if (gold < 0)
        {
            gold = 0;
        }
    }

    /// <summary>
    /// 减少金币
    /// </summary>
    /// <param name="amount"></param>
    public void DecreaseGold(int amount)
    {
        // 因为 amount > 0，所以只需要取反即可
        IncreaseGold(-amount);
    }

    #endregion

    #region 关卡（分模式、分难度）

    /// <summary>
    /// 设置（分模式的）关卡
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="level"></param>
    public void SetLevel(GameMode mode, int level)
    {
        // Any mode other than SORT writes the quest fields.
        if (mode == GameMode.SORT)
        {
            levelSort = level;
        }
        else
        {
            levelQuest = level;
        }

        // The highest level only rises. With levelQuestHighest 12, SetLevel(QUEST, 0) sets
        // levelQuest to 0 and leaves the highest at 12, which is what keeps history through
        // ResetLevelAndRevive.
        if (level > GetLevelHighest(mode))
        {
            SetLevelHighest(mode, level);
        }
    }

    /// <summary>
    /// 设置（分模式的）历史关卡
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="level"></param>
    private void SetLevelHighest(GameMode mode, int level)
    {
        if (mode == GameMode.SORT)
        {
            levelSortHighest = level;
        }
        else
        {
            levelQuestHighest = level;
        }
    }

    /// <summary>
    /// 获取（分模式的）关卡
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public int GetLevel(GameMode mode)
    {
        return mode == GameMode.SORT ? levelSort : levelQuest;
    }

    /// <summary>
    /// 获取（分模式的）历史关卡
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public int GetLevelHighest(GameMode mode)
    {
        return mode == GameMode.SORT ? levelSortHighest : levelQuestHighest;
    }

    /// <summary>
    /// 是否死亡（分模式的）
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public bool IsDead(GameMode mode)
    {
        return mode == GameMode.SORT ? isDeadSort : isDeadQuest;
    }

    /// <summary>
    /// 设置是否死亡（分模式的）
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="dead"></param>
    public void SetDead(GameMode mode, bool dead)
    {
        if (mode == GameMode.SORT)
        {
            isDeadSort = dead;
        }
        else
        {
            isDeadQuest = dead;
        }
    }

    /// <summary>
    /// 重置并复活
    /// </summary>
    /// <param name="mode"></param>
    public void ResetLevelAndRevive(GameMode mode)
    {
        // After these three steps the mode starts over at level 0 with no resume data, while gold,
        // items and highest level stay.
        SetDead(mode, false); // 死亡状态重置为 false
        SetLevelMemo(mode, null); // 断线数据清空
        SetLevel(mode, 0); // 当前关卡归零
    }

    #endregion

    #region 道具 / 技能

    /// <summary>
    /// 获取道具或技能数量
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetItemCount(ItemType type)
    {
        // An item never set returns 0 rather than throwing from the dictionary indexer.
        if (!itemDict.ContainsKey(type.ToString()))
        {
            return 0;
        }
        return itemDict[type.ToString()];
    }

    /// <summary>
    /// 设置道具或技能数量
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public void SetItemCount(ItemType type, int count)
    {
        // Overwrites any earlier count; no clamping is applied, so a negative count is stored as
        // given.
        if (itemDict.ContainsKey(type.ToString()))
        {
            itemDict[type.ToString()] = count;
        }
        else
        {
            itemDict.Add(type.ToString(), count);
        }
    }

    public int GetSkillLevel(SkillType type)
    {
        if (!skillDict.ContainsKey(type.ToString()))
        {
            return 0;
        }
        return skillDict[type.ToString()];
    }

    /// <summary>
    /// Adds the key on first use and overwrites it afterwards, the same way as SetItemCount.
    /// </summary>
    public void SetSkillLevel(SkillType type, int count)
    {
        if (skillDict.ContainsKey(type.ToString()))
        {
            skillDict[type.ToString()] = count;
        }
        else
        {
            skillDict.Add(type.ToString(), count);
        }
    }

    private void AddToDict(Dictionary<string, int> dict, int id, int amount)
    {
        string key = id.ToString();

        if (dict.ContainsKey(key))
        {
            dict[key] = dict[key] + amount;
        }
        else
        {
            dict.Add(key, amount);
        }

        if (dict[key] < 0)
        {
            dict[key] = 0;
        }
    }

    #endregion

    #region 备忘录

    /// <summary>
    /// Returns null when no level was saved for the mode, including right after
    /// ResetLevelAndRevive.
    /// </summary>
    public LevelMemo GetLevelMemo(GameMode mode)
    {
        return mode == GameMode.SORT ? levelMemoSort : levelMemoQuest;
    }

    public void SetLevelMemo(GameMode mode, LevelMemo memo)
    {
        if (mode == GameMode.SORT)
        {
            levelMemoSort = memo;
        }
        else
        {
            levelMemoQuest = memo;
        }
    }

    #endregion
}

/// <summary>
/// Running totals across play; goldTotal grows only through positive IncreaseGold calls.
/// </summary>
public class StatisticsData
{
    public double timeTotal; // 游戏总时长（单位：秒）
    public int goldTotal; // 总金币数（获取的金币总数）
    public int deathTotal; // 死亡次数
}

/// <summary>
/// Snapshot of a level in progress: its definition, the seconds left and the rubbish on the field.
/// </summary>
public class LevelMemo
{
    public LevelQuest levelQuest; // 关卡数据
    public int timeRemaining; // 剩余时间
    public List<RubbishMemo> rubbishes; // 场上的垃圾
}

/// <summary>
/// One rubbish piece on the field, stored as its id and position so it can be placed again.
/// </summary>
public class RubbishMemo
{
    public int id;
    public Vector3 pos;

    public RubbishMemo(int id, Vector3 pos)
    {
        this.id = id;
        this.pos = pos;
    }
}
