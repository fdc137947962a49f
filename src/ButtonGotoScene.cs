using Sister.Common;
using UnityEngine;

/// <summary>
/// On click, plays the sound, then changes to the configured scene.
/// </summary>
public class ButtonGotoScene : BaseButton
{
	public GameScene scene;

	public override void OnButtonClick()
	{
		base.OnButtonClick();
		Util.ChangeScene(scene, true);
	}
}
