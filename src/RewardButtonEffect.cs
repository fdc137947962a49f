using UnityEngine;
using DG.Tweening;
/**
 * 获奖按钮的动画表现
 */
public class RewardButtonEffect : MonoBehaviour
{
    /**
     * 第一次效果展现延时
     */
    public float firstTimeDelay = 1.0f;

    /**
     * 两次效果展现间隔
     */
	public float effectInterval = 2.0f; 

    void Start()
    {
        // 延时调用指定方法
        Invoke("StartEffect", firstTimeDelay);
    }

    private void StartEffect()
    {
        // 创建序列动画
        Sequence seq = DOTween.Sequence();

        // 每次放大缩小 重复4次
        seq.Append(transform.DOScale(0.15f, 0.13f).SetRelative(true).SetLoops(4, LoopType.Yoyo))
            .AppendInterval(effectInterval) // 间隔效果展示间隔
            .SetLoops(-1); // 无限循环
    }

    // Update is called once per frame
    void Update()
    {

    }
}
