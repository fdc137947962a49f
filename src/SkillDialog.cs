/*
 * Skill upgrade dialog. Each SkillItem i is paired with row i of dataDef.dataArray and shows the
 * player's current level for that skill id from GameData. Buying is refused at max level and opens
 * the reward-video dialog when coins are short. Otherwise it debits the price, raises the saved
 * level by one, and rebuilds every item so levels and prices refresh.
 */
using Sister.Common;
using UnityEngine;

public class SkillDialog : BaseDialog
{
    public SkillItem[] items;
    public SkillDef dataDef;

    private SkillDefData[] datas;

    protected override void Start()
    {
        base.Start();

        datas = dataDef.dataArray;

        UpdateUI();
    }

    private void UpdateUI()
    {
        // Loops over items.Length, so dataArray must have at least as many rows as there are
        // items.
        for (int i = 0; i < items.Length; i++)
        {
            SkillItem item = items[i];
            SkillDefData data = datas[i];

            // 取出玩家当前技能的等级
            int curLevel = DataManager.GetInstance().GetData().GetSkillLevel((SkillType)data.Id);

            item.SetData(curLevel, data, (_item) =>
            {
                OnBuyClick(_item);
            });
        }
    }

    private void OnBuyClick(SkillItem item)
    {
        Debug.Log("SkillDialog-OnBuyClick():" + item.nameText.text);

        // The max-level check comes before the coin check, so a maxed skill never leads to the ad
        // dialog.
        if (item.GetSkillLevel() >= item.GetLevelMax())
        {
            ShowToast("已经是最大等级！");
            return;
        }

        int balance = CurrencyController.GetBalance();

        // 查看金币是否充足
        if (balance < item.GetPrice())
        {
            DialogController.instance.ShowDialog(DialogType.RewardVideo, DialogShow.STACK);
            return;
        }
        // 扣除玩家的金币
        CurrencyController.DebitBalance(item.GetPrice());

        // 播放金币声音
        Sound.instance.Play(Sound.Others.Coin, 1f);

        // 升级玩家技能
        DataManager.GetInstance().GetData().SetSkillLevel(item.GetSkillType(), item.GetSkillLevel() + 1);
        ToastManager.GetInstance().CreatToast("升级成功");

        // Re-reads the levels from GameData, so the clicked item shows its new level and price.
        UpdateUI();

        TalkingDataUtil.OnEventSkillUpgrade();
    }

    public SkillType GetItemType(int itemId)
    {
        return (SkillType)itemId;
    }
}
