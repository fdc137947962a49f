/*
 * Shows a message whose background is sized from its character count; after 1.5 s it fades over
 * 0.5 s, invokes the callback and destroys itself.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public Image image;
    public Text text;

    /// <summary>
    /// 初始化Toast
    /// </summary>
    /// <param name="str">Toast内容</param>
    /// <param name="callback">Toast消失时回调,用来销毁ToastController中toastTransform数组中的transform</param>
    public void InitToast(string str, System.Action callback)
    {
        text.text = str;
        int cha = str.Length;
        int row = 1; //行
        int col = 1; //列
        // Up to 15 characters stay on one row as wide as the text; longer text wraps at 10 per
        // row, so 12 characters give 510 by 60 and 23 give 430 by 160.
        if (cha > 15)
        {
            row = cha / 10 + 1;
            col = 10;
        }
        else
        {
            col = cha;
        }
        //根据内容确定Toast大小
        image.rectTransform.sizeDelta = new Vector2(40 * col + 30, 50 * row + 10);

        FadeOut(callback);
    }

    /// <summary>
    /// 淡出
    /// </summary>
    public void FadeOut(System.Action callback)
    {
        var tweenSeq = DOTween.Sequence();
        //延时1.5s
        tweenSeq.AppendInterval(1.5f);
        //淡出 1.5+0.5 = 2.0s
        tweenSeq.Append(canvasGroup.DOFade(0f, 0.5f));
        //删除相应的toastTransform
        tweenSeq.OnComplete(delegate ()
        {
            // Invoked with no null check, so callback must not be null.
            callback();
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// ToastController自己管理Toast的移动
    /// </summary>
    /// <param name="speed">移动速度,单位秒</param>
    /// <param name="targetPos">移动几格</param>
    public void Move(float speed, int targetPos)
    {
        // Tweens to an absolute local Y of targetPos times the background height, over speed
        // seconds; 2 with height 60 gives 120.
        this.transform.DOLocalMoveY(targetPos * image.rectTransform.sizeDelta.y, speed);
    }
}
