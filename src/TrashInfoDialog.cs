/*
 * Dialog that pages through info text for the four rubbish categories. Start opens on the type
 * stored in GameState.curDialogRubbishType. ShowInfoByType takes a title/content pair from
 * GameDataHelper.GetTrashInfos and enables the arrows by page index. The prev/next handlers keep
 * _curIndex within 0–3 and play a page sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Sister.Common;

public class TrashInfoDialog : BaseDialog
{
    public Text titleText;
    public Text contentText;
    public Button prevBtn;
    public Button nextBtn;
    /// <summary>
    /// Page index, kept equal to the int value of the shown RubbishType so it can be cast back.
    /// </summary>
    private int _curIndex;

    protected override void Start()
    {
        base.Start();

        RubbishType type = GameState.curDialogRubbishType;
        // The enum value doubles as the page number, so the four types are expected to be 0 to 3.
        _curIndex = (int) type;
        ShowInfoByType(type);
    }

    private void ShowInfoByType(RubbishType type)
    {
        string[] trashInfos = GameDataHelper.GetTrashInfos();
        string title = null;
        string content = null;

        // The text blocks are read in pairs in the order RECYCLING, INJURANT, WET, DRY. A type
        // outside these four cases leaves both texts null.
        switch (type)
        {
            case RubbishType.RECYCLING:
                title = trashInfos[0];
                content = trashInfos[1];
                break;
            case RubbishType.INJURANT:
                title = trashInfos[2];
                content = trashInfos[3];
                break;
            case RubbishType.WET:
                title = trashInfos[4];
                content = trashInfos[5];
                break;
            case RubbishType.DRY:
                title = trashInfos[6];
                content = trashInfos[7];
                break;
        }

        titleText.text = title;
        contentText.text = content;

        // The arrows grey out at the ends: on page 0 only next works, and on page 3 only prev
        // works.
        prevBtn.interactable = (_curIndex > 0);
        nextBtn.interactable = (_curIndex < 3);
    }

    public void OnPrevClick()
    {
        // Guards the handler as well, in case it is called while the button is disabled.
        if (_curIndex == 0)
            return;

        _curIndex--;

        ShowInfoByType((RubbishType) _curIndex);

        Sound.instance.Play(Sound.Others.Page, 1);
    }

    public void OnNextClick()
    {
        if (_curIndex >= 3)
            return;

        _curIndex++;

        ShowInfoByType((RubbishType) _curIndex);

        Sound.instance.Play(Sound.Others.Page, 1);
    }
}
