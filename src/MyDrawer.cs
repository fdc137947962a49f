/*
 * Slides a panel open and closed on click and, while it is closed, animates its label by cycling
 * through four texts. Opening moves local X by -drawerOffset from where the panel is; closing
 * tweens back to the position saved in Start. isMoving blocks clicks until the tween's OnComplete
 * clears it, and isShow flips as soon as a click is accepted, not when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MyDrawer : MonoBehaviour
{

    /// <summary>
    /// 展开关闭文字
    /// </summary>
    public Text hideText;
    public Text showText;

    /// <summary>
    /// 向右偏移量
    /// </summary>
    public float drawerOffset = 150;
    public float duration = 0.5f;

    public bool isShow;

    /// <summary>
    /// isShow=false时抽屉上翻页切换文本
    /// </summary>
    public float flipDuration = 0.2f;
    private string[] hideTexts = { "最高成绩", "最高成绩 >", "最高成绩 >>", "最高成绩 >>>" };
    private int curFlipIndex = -1;

    private bool isMoving;
    private Vector3 originPos;
    private float curElapsedTime;

    // Start is called before the first frame update
    void Start()
    {
        originPos = transform.localPosition;
        UpdateTextStatus();

        DoFlip();
		GameData gameData = DataManager.GetInstance().GetData();
        // The drawer appears only once either mode has a highest level. Deactivating here also
        // stops Update.
        bool hasHighestLevel =  gameData.GetLevelHighest(GameMode.QUEST)>0 || gameData.GetLevelHighest(GameMode.SORT)>0;
		gameObject.SetActive(hasHighestLevel);
	}

    // Update is called once per frame
    void Update()
    {
        curElapsedTime += Time.deltaTime;
        // Time keeps accumulating while the panel is open or moving, so the first flip after
        // closing can happen on the next frame.
        if (!isShow && !isMoving && curElapsedTime >= flipDuration)
        {
            curElapsedTime = 0;
            DoFlip();
        }
    }

    /// <summary>
    /// isShow=false时抽屉上翻页切换文本
    /// </summary>
    private void DoFlip()
    {
        // Starting from -1, the first call shows index 0; after the last entry it wraps back to 0.
        if (curFlipIndex >= hideTexts.Length - 1)
        {
            curFlipIndex = 0;
        }
        else
        {
            curFlipIndex++;
        }
        hideText.text = hideTexts[curFlipIndex];
    }

    private void UpdateTextStatus()
    {
        hideText.gameObject.SetActive(!isShow);
        showText.gameObject.SetActive(isShow);
    }

    public void OnDrawerClick()
    {
        Debug.Log("MyDrawer-OnDrawerClick()");
        if (isMoving)
            return;
        isMoving = true;

        if (isShow)
        {
            HideDrawer();
        }
        else
        {
            ShowDrawer();
        }
        // Flipped right after the tween starts, so the labels switch at the start of the slide.
        isShow = !isShow;
        UpdateTextStatus();
    }

    private void ShowDrawer()
    {
        Debug.Log("ShowDrawer()");
        transform.DOLocalMoveX(-drawerOffset, duration).SetRelative(true).SetEase(Ease.OutQuad).OnComplete(delegate () { isMoving = false; });
    }

    private void HideDrawer()
    {
        Debug.Log("HideDrawer()");
        transform.DOLocalMove(originPos, duration).SetEase(Ease.InQuad).OnComplete(delegate () { isMoving = false; });
    }
}
