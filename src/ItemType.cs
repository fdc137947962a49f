/// <summary>
/// 道具类型，数值与商店表 ShopItemDef 的 Id 一致
/// </summary>
public enum ItemType
{
    EYE, // 放大镜
    TIME, // 时间沙漏
    LIFE // 复活药水
}
