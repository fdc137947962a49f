/*
 * Shows how many units of one item type the player owns and spends one unit per click. The label
 * refreshes at Start and on each ItemController.onBalanceChanged event. That event is subscribed
 * in Start and unsubscribed in OnDestroy. A click that passes the cooldown and stock checks debits
 * one unit, tells the game controller through SendMessage, and then blocks clicks until ResumeCd
 * runs cdTime seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    public Text countText;

    public ItemType itemType;

    public int cdTime = 1;
    
    private bool isCding = false;

    void Start()
    {
        UpdateUI();
        ItemController.onBalanceChanged += OnBalanceChanged;
    }

    void OnBalanceChanged()
    {
        UpdateUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void UpdateUI()
    {
        int count = ItemController.GetItem(itemType);
        // 更新文本显示
        countText.text = count.ToString();
    }

    public void OnItemClick() {
        // 是否处于cd中
        if (isCding)
        {
            Debug.Log("道具处于cd中！");
            return;
        }

        int count = DataManager.GetInstance().GetData().GetItemCount(itemType);
        // Stock for this check is read from DataManager, not from ItemController. At zero or
        // below, the shop dialog is stacked and nothing is spent.
        if (count <= 0)
        {
            Debug.Log("道具不足！展示商城对话框");
            // 显示商城面板
            DialogController.instance.ShowDialog(DialogType.Shop, DialogShow.STACK);
            return;
        }
        // 道具使用一次
        ItemController.DebitBalance(itemType, 1);
 
        // 将道具生效发送到GameController
        Sister.Common.Util.FindGameController().SendMessage("OnItemUsed", this);

        // 更新UI
        UpdateUI();

        // 道具点击通知gameController 进行对应的道具实现逻辑
        isCding = true;

        Invoke("ResumeCd", cdTime);
    }

    private void ResumeCd() {
        isCding = false;
    }

    private void OnDestroy() {
        ItemController.onBalanceChanged -= OnBalanceChanged;
    }
}
