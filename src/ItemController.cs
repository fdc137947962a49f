/*
 * Static helpers that read and change item counts held in the shared GameData. CreditBalance and
 * DebitBalance raise onBalanceChanged, and a credit also raises onBallanceIncreased with the
 * amount added. None of them writes to disk.
 */
using Sister.Common;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemController : MonoBehaviour
{
    public static Action onBalanceChanged;
    public static Action<int> onBallanceIncreased;  // 通知增加了多少钱


    public static int GetItem(ItemType type)
    {
        return DataManager.GetInstance().GetData().GetItemCount(type);
    }

    /// <summary>
    /// Sets the count directly and raises no events.
    /// </summary>
    public static void SetBalance(ItemType type, int value)
    {
        DataManager.GetInstance().GetData().SetItemCount(type, value);
    }

    public static void CreditBalance(ItemType type, int value)
    {
        int curCount = GetItem(type);
        DataManager.GetInstance().GetData().SetItemCount(type, curCount + value);
        if (onBalanceChanged != null) onBalanceChanged();
        if (onBallanceIncreased != null) onBallanceIncreased(value);
    }

    public static bool DebitBalance(ItemType type, int value)
    {
        int balance = GetItem(type);
        // Example: balance 2 and value 3 returns false, leaves the count unchanged and fires no
        // event.
        if (balance < value)
        {
            return false;
        }
        DataManager.GetInstance().GetData().SetItemCount(type, balance - value);
        if (onBalanceChanged != null) onBalanceChanged();
        return true;
    }
}
