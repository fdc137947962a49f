/// <summary>
/// 垃圾分类。数值即垃圾桶与说明页的下标，顺序不可更改。
/// </summary>
public enum RubbishType
{
    RECYCLING, // 可回收物
    INJURANT, // 有害垃圾
    WET, // 湿垃圾
    DRY, // 干垃圾
    UNKNOWN // 未知（随机一种）
}
