/*
 * On click, plays the button sound, shows a reward video and logs a free-coin "click" event.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonFreeCoin : BaseButton
{
	public override void OnButtonClick()
	{
		Debug.Log("ButtonFreeCoin-OnButtonClick()");
		base.OnButtonClick();
		AdController.instance.ShowRewardVideo();
        TalkingDataUtil.OnEventFreeCoin("click");
    }
}
