/*
 * Shows the currency balance in this object's Text and refreshes it whenever
 * CurrencyController.onBalanceChanged fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyBallance : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        text = gameObject.GetComponent<Text>();
        UpdateBalance();

        CurrencyController.onBalanceChanged += OnBalanceChanged;
    }

    /// <summary>
    /// 更新货币金额
    /// </summary>
    private void UpdateBalance()
    {
        text.text = CurrencyController.GetBalance().ToString();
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
        // Without this, the static event would keep calling the handler after the object and its
        // Text are destroyed.
        CurrencyController.onBalanceChanged -= OnBalanceChanged;
    }


    /// <summary>
    /// 数量Text
    /// </summary>
    private Text text;
}
