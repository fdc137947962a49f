/// <summary>
/// 技能类型，数值与技能表 SkillDef 的 Id 一致
/// </summary>
public enum SkillType
{
    AddInitTime, // 关卡初始时间增加
    FindItemGold, // 找到垃圾额外金币
    ClearBonus, // 通关奖励加成（百分比）
    TimeReduce // 答错少扣时间
}
