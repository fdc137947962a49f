/*
 * Holds a level's ordered quests and a cursor, curQuestIndex, into them. Progress is added to the
 * current quest through AddCurQuestCount. GotoNextQuest advances the cursor but never past the
 * last quest, so after the final quest it keeps returning that quest.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 地图的一个关卡任务表
*/
public class LevelQuest
{
    public GameMode mode;
    public int time;
    public int bonus;

    public List<Quest> quests = new List<Quest>();
    public int curQuestIndex;

    /**
     * 商店购买的道具量
     * 判断不够的情况下提示
    */
    public int showItemCount;

    public LevelQuest(GameMode mode) {
        this.mode = mode;
    }

    public void Add(Quest q) {
        quests.Add(q);
    }

    public Quest GetCurQuest() {
        // An empty quest list makes this index access throw.
        return quests[curQuestIndex];
    }

    public Quest GotoNextQuest() {
        if (curQuestIndex < quests.Count - 1)
            curQuestIndex++;
        return GetCurQuest();
    }

    // 获取垃圾目标数量
    public int GetQuestTargetTotal() {
        int total = 0;
        foreach(Quest q in quests) {
            total += q.targetCount;
        }
        return total;
    }

    public void AddCurQuestCount() {
        Quest curQuest = GetCurQuest();
        // Counting stops at targetCount, so this method never pushes curCount past the target.
        if (!curQuest.IsFinished())
            curQuest.curCount++;
    }

    public bool IsCurQUestFinished() {
        return GetCurQuest().IsFinished();
    }

    /**
     * 获取已经完成的任务数量
    */
    public int GetFinishedCount() {
        int finishedCount = 0;
        foreach(Quest q in quests) {
            if(q.IsFinished()) {
                finishedCount++;
            }
        }
        return finishedCount;
    }

    /**
     * 判断本关所有的垃圾分类垃圾任务。
    */
    public bool IsFinished()
    {
        // An empty quest list counts as finished.
        foreach (Quest q in quests) {
            if (!q.IsFinished())
                return false;
        }
        return true;
    }

    public void Verify()
    {
        foreach (Quest q in quests)
        {
            q.Verify();
        }
    }
}
