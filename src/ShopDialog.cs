/*
 * Shop dialog that binds the first three rows of shopItemDef.dataArray to the three ShopItem slots
 * and handles purchases. If coins cover the price it debits them, plays the coin sound and credits
 * the item count; otherwise it opens the reward-video dialog. GetItemType maps row ids to
 * ItemType.
 */
using Sister.Common;
using UnityEngine;

public class ShopDialog : BaseDialog
{
    public ShopItem[] shopItems;
    public ShopItemDef shopItemDef;

    protected override void Start()
    {
        base.Start();

        ShopItemDefData[] datas = shopItemDef.dataArray;

        // Needs at least three ShopItems and three data rows; any extra rows are ignored.
        shopItems[0].SetData(datas[0], (item) =>
        {
            OnBuyClick(item);
        });
        shopItems[1].SetData(datas[1], (item) =>
        {
            OnBuyClick(item);
        });
        shopItems[2].SetData(datas[2], (item) =>
        {
            OnBuyClick(item);
        });

        TalkingDataUtil.OnEventShopClick();
    }

    private void OnBuyClick(ShopItem item)
    {
        Debug.Log("ShopDialog-OnBuyClick():" + item.nameText.text);

        int balance = CurrencyController.GetBalance();

        ShopItemDefData data = item.GetData();

        // 查看金币是否充足
        if (balance < data.Price)
        {
            DialogController.instance.ShowDialog(DialogType.RewardVideo, DialogShow.STACK);
            return;
        }

        // 扣除玩家的金币
        CurrencyController.DebitBalance(data.Price);

        // 播放金币声音
        Sound.instance.Play(Sound.Others.Coin, 1f);

        // 添加玩家拥有的道具个数
        ItemController.CreditBalance(GetItemType(data.Id), data.Amount);
        ToastManager.GetInstance().CreatToast("购买成功");
    }

    /// <summary>
    /// Only ids equal to the numeric value of EYE, TIME or LIFE are accepted; any other id throws.
    /// </summary>
    public ItemType GetItemType(int itemId)
    {
        if (itemId == (int)ItemType.EYE)
        {
            return ItemType.EYE;
        } else if (itemId == (int)ItemType.TIME)
        {
            return ItemType.TIME;
        } else if (itemId == (int)ItemType.LIFE)
        {
            return ItemType.LIFE;
        } else
        {
            throw new System.Exception("未知道具类型");
        }
    }
}
