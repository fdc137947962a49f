using System;
using UnityEngine;

/// <summary>
/// The gold balance kept in GameData; the gold counterpart of ItemController.
/// </summary>
public class CurrencyController : MonoBehaviour
{
    public static Action onBalanceChanged;

    public static int GetBalance()
    {
        return DataManager.GetInstance().GetData().GetGold();
    }

    /// <summary>
    /// The event fires after the new balance is stored.
    /// </summary>
    public static void CreditBalance(int value)
    {
        DataManager.GetInstance().GetData().IncreaseGold(value);
        if (onBalanceChanged != null) onBalanceChanged();
    }

    /// <summary>
    /// A short balance returns false and leaves the gold unchanged. An equal balance is allowed
    /// and drops to zero.
    /// </summary>
    public static bool DebitBalance(int value)
    {
        int balance = GetBalance();
        if (balance < value)
        {
            return false;
        }
        DataManager.GetInstance().GetData().DecreaseGold(value);
        if (onBalanceChanged != null) onBalanceChanged();
        return true;
    }
}
