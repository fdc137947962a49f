using Coffee.UIExtensions;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial overlay that exposes a target through a cutout mask and points at it with a hand or an
/// arrow.
/// </summary>
public class GuideLayer : MonoBehaviour
{
    public enum GuideDirection
    {
        LEFT = 0, UP, RIGHT, DOWN
    }

    public Image unmaskImage;
    public GameObject messagebox;
    public GameObject hand;
    public GameObject gotButton;
    public Image arrowImage;

    private Tweener handTweener;
    private Tweener arrowTweener;

    private GameObject _target;
    private Canvas _canvas;
    private UnmaskRaycastFilter unmaskRaycastFilter;
    public Action _onGuideLayerClosed;

    private void Awake()
    {
        _canvas = GetComponentInParent<Canvas>();
    }

    void Start()
    {
    }

    #region 设置遮罩和消息

    /// <summary>
    /// 显示目标的高光区域（箭头，不是手指）
    /// </summary>
    /// <param name="target"></param>
    public void ShowTargetHighlight(GameObject target)
    {
        _target = target;

        // 设置遮罩
        RectTransform targetRectTransform = target.GetComponent<RectTransform>();
        RectTransform maskRectTransform = unmaskImage.GetComponent<RectTransform>();
        // The cutout copies the target's size and world position, so both need compatible anchors
        // and scale.
        maskRectTransform.sizeDelta = targetRectTransform.sizeDelta;
        maskRectTransform.position = targetRectTransform.position;

        // 设置指示箭头
        SetupArrowLocation(target);
    }

    /// <summary>
    /// 设置提示信息
    /// </summary>
    /// <param name="content"></param>
    public void SetMessage(string content)
    {
        messagebox.GetComponentInChildren<Text>().text = content;
    }

    /// <summary>
    /// 设置提示信息弹框位置
    /// </summary>
    /// <param name="pos"></param>
    public void SetMessageBoxPosition(Vector3 pos)
    {
        messagebox.transform.position = pos;
    }

    /// <summary>
    /// 设置了解按钮位置
    /// </summary>
    /// <param name="pos"></param>
    public void SetGotBtnPosition(Vector3 pos)
    {
        gotButton.transform.position = pos;
    }

    /// <summary>
    /// 获取提示信息弹框 prefab 宽高
    /// </summary>
    /// <returns></returns>
    public Vector2 GetMessageBoxSizeDelta()
    {
        return messagebox.GetComponent<RectTransform>().sizeDelta;
    }

    /// <summary>
    /// 滑动手势
    /// </summary>
    /// <param name="posOffset">偏移（起始位置）</param>
    /// <param name="endPosition">滑动终点</param>
    /// <param name="duration"></param>
    /// <param name="loop">循环</param>
    public void SetupSwipeHand(Vector3 posOffset, Vector3 endPosition, float duration = 1, int loop = -1)
    {
        // _target must first be set by ShowTargetHighlight, or this throws.
        hand.transform.position = _target.transform.position + posOffset;

        // Killing the previous tween prevents two loops from fighting over the hand.
        if (handTweener != null && handTweener.IsPlaying())
        {
            handTweener.Kill();
        }

        handTweener = hand.transform.DOMove(endPosition, duration)
            .SetLoops(loop);
    }

    /// <summary>
    /// 点击手势（偏移）
    /// </summary>
    public void SetClickHand(Vector3 posOffset)
    {
        hand.transform.position = _target.transform.position + posOffset;

        if (handTweener != null && handTweener.IsPlaying())
        {
            handTweener.Kill();
        }

        handTweener = hand.transform.DOLocalMoveY(10, 0.3f)
            .SetRelative(true)
            .SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// 显示手势
    /// </summary>
    /// <param name="show"></param>
    public void ShowHand(bool show)
    {
        hand.SetActive(show);
    }

    /// <summary>
    /// 显示箭头高光
    /// </summary>
    /// <param name="show"></param>
    public void ShowArrow(bool show)
    {
        arrowImage.gameObject.SetActive(show);
    }

    /// <summary>
    /// 显示了解按钮
    /// </summary>
    /// <param name="show"></param>
    public void ShowGotButton(bool show)
    {
        gotButton.SetActive(show);
    }

    public void SetModeSwipe()
    {
        ShowHand(true);
        ShowArrow(false);
        ShowGotButton(false);
    }

    public void SetModeTargetHighlight()
    {
        ShowHand(false);
        ShowArrow(true);
        ShowGotButton(false);
    }

    /// <summary>
    /// 设置指引箭头的位置
    /// </summary>
    /// <param name="target"></param>
    private void SetupArrowLocation(GameObject target)
    {
        // 设置指示箭头
        RectTransform targetRectTransform = target.GetComponent<RectTransform>();
        RectTransform arrowRectTransform = arrowImage.GetComponent<RectTransform>();
        // The previous bounce is killed first, so it neither stacks with the new one nor moves the
        // arrow from its new place.
        if (arrowTweener != null && arrowTweener.IsPlaying())
        {
            arrowTweener.Kill();
        }
        // The 0.83 is a world-space offset above the target.
        float y = target.transform.position.y + 0.83f;
        arrowImage.transform.position = new Vector3(targetRectTransform.position.x, y, targetRectTransform.position.z);

        // 箭头一直在上下跳动 Ref: https://www.tweenmax.com/
        arrowTweener = arrowImage.transform.DOLocalMoveY(10, 0.3f)
            .SetRelative(true)
            .SetLoops(-1, LoopType.Yoyo);
    }
    #endregion

    #region 点击事件

    // 点击按钮
    public void OnGotButtonClick()
    {
        Dismiss();
    }

    // 监听引导关闭的时候发射的事件
    public void OnEventDismiss()
    {
        Dismiss();
    }

    #endregion

    /// <summary>
    /// 销毁
    /// </summary>
    public void Dismiss()
    {
        // The callback runs before destruction, so listeners can still read this layer's state.
        _onGuideLayerClosed?.Invoke();
        Destroy(gameObject);
    }

    void Update()
    {
    }

    // The endless hand and arrow tweens go with the layer.
    private void OnDestroy()
    {
        handTweener?.Kill();
        arrowTweener?.Kill();
    }
}
