/// <summary>
/// 一条技能数据。Id 即 SkillType 的数值；Values[n-1] 为第 n 级的效果，Prices[n] 为升到第 n+1 级的价格。
/// </summary>
[System.Serializable]
public class SkillDefData
{
    public int Id;
    public string Name;
    public string Desc1; // 未学习时的说明
    public string Desc2; // 已学习时的说明，{0} 为当前效果值
    public int[] Values;
    public int[] Prices;
}
