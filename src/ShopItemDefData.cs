/// <summary>
/// 一条商店道具数据。Id 即 ItemType 的数值，Texture 为图标的 Resources 路径。
/// </summary>
[System.Serializable]
public class ShopItemDefData
{
    public int Id;
    public string Name;
    public string Desc;
    public int Price; // 价格（金币）
    public int Amount; // 一次购买的数量
    public string Texture;
}
