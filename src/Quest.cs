/*
 * One category target in a level. IsFinished holds once curCount reaches or exceeds targetCount,
 * so a target of zero is finished from the start.
 */
using UnityEngine;

/**
 * 地图的任务（垃圾类型 总数 完成数 是否开始）
 * 垃圾类型的任务是有顺序的
 **/
public class Quest
{
    public RubbishType type;
    public int targetCount;
    public int curCount;
    public bool isStart;

    public Quest() { }

    public Quest(RubbishType type, int targetCount) {
        this.type = type;
        this.targetCount = targetCount;
        curCount = 0;
    }

    public bool IsFinished() {
        return curCount >= targetCount;
    }

    public void Verify() {
    }
}
