/*
 * One shop row. SetData fills the name, description, price and an amount label such as x5 from a
 * ShopItemDefData, and stores a callback. The buy button's OnBuyClick hands this row to that
 * callback, and does nothing before SetData has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public Text nameText;

    public Text descText;

    public Text priceText;

    public Text amountText;

    private ShopItemDefData _data;

    private System.Action<ShopItem> _onBuyClick;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetData(ShopItemDefData data, System.Action<ShopItem> action) {
        this._data = data;

        this.nameText.text = data.Name;
        this.descText.text = data.Desc;
        this.priceText.text = data.Price.ToString();
        this.amountText.text = $"x{data.Amount}";

        this._onBuyClick = action;
    }

    public ShopItemDefData GetData() {
        return this._data;
    }

    public void OnBuyClick() {
        this._onBuyClick?.Invoke(this);
    }
}
