/*
 * Yes/no dialog offering coins for watching an ad. Start fills the title and a message naming
 * GameConst.REWARD_VIDEO_BONUS. Yes shows the reward video when one is ready and a toast
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

using Sister.Common;

public class RewardVideoDialog : YeNoDialog
{
    protected override void Start()
    {
        base.Start();
        title.GetComponent<Text>().text = "免费金币";
        // Display text only; AdController grants the coins.
        message.GetComponent<Text>().text = string.Format("看广告免费领取{0}金币奖励", GameConst.REWARD_VIDEO_BONUS);
    }

    public override void OnYesClick()
    {
        base.OnYesClick();

        Sound.instance.PlayButton(Sound.Button.Default);

        // Availability is checked when the button is clicked, not when the dialog opens.
        if (AdController.instance.HasRewardVideo())
        {
            AdController.instance.ShowRewardVideo();
        } else
        {
            // 若video状态无效，告知玩家
            ToastManager.GetInstance().CreatToast("抱歉，当前没有可用视屏，\n请稍后再试！");
        }
    }

    public override void OnNoClick()
    {
        base.OnNoClick();
    }
}
