using UnityEngine;

/// <summary>
/// 商店道具表（Resources/data/ShopItemDef），按 ItemType 顺序排列
/// </summary>
public class ShopItemDef : ScriptableObject
{
    public ShopItemDefData[] dataArray;
}
