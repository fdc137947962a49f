/// <summary>
/// 游戏模式
/// </summary>
public enum GameMode
{
    QUEST, // 任务模式：按要求找垃圾
    SORT // 分类模式：把垃圾拖进垃圾桶
}
