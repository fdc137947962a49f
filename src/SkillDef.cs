using UnityEngine;

/// <summary>
/// 技能表（Resources/data/SkillDef），按 SkillType 顺序排列
/// </summary>
public class SkillDef : ScriptableObject
{
    public SkillDefData[] dataArray;
}
