using UnityEngine;
using UnityEngine.UI;

public class ItemBalance : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UpdateBalance();

        ItemController.onBalanceChanged += OnBalanceChanged;
    }

    /// <summary>
    /// 更新数量
    /// </summary>
    private void UpdateBalance()
    {
        text.text = ItemController.GetItem(_type).ToString();
    }

    /// <summary>
    /// 余额变化回调
    /// </summary>
    private void OnBalanceChanged()
    {
        UpdateBalance();
    }

    void OnDestroy()
    {
        ItemController.onBalanceChanged -= OnBalanceChanged;
    }

    /// <summary>
    /// 道具类型
    /// </summary>
    public ItemType _type;

    /// <summary>
    /// 数量Text
    /// </summary>
    public Text text;
}
