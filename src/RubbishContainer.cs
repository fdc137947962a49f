/*
 * Treats its own child transforms as the rubbish cards on the board. Queries walk the children in
 * sibling order and read each child's RubbishItem to count, find or snapshot unsorted cards.
 * RemoveAllRubbishes clears the children. RubbishItemsFall animates every card dropping into its
 * current place with DOTween and runs a callback once all have landed. It refuses to start while a
 * fall is running. RemoveAutoPositionComponent drops the GridLayoutGroup so cards are no longer
 * laid out automatically.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/**
 * 展示垃圾的容器，初始化游戏生成垃圾和下落垃圾
 **/
public class RubbishContainer : MonoBehaviour
{
    /// <summary>
    /// Used as each card's drop duration in seconds, so a larger value gives a slower fall.
    /// </summary>
    public float initFallSpeed = 1.0f;

    public float jumpPower = 0.2f;

    public bool randomFallOrder = true;

    /// <summary>
    /// Set when a fall starts and cleared by the last completion callback. While set, it blocks
    /// overlapping falls.
    /// </summary>
    private bool isFallingStatus = false;

    public CanvasGroup canvasGroup;

    public Canvas _canvas;

    public Ease _ease;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public List<RubbishItem> GetAll() {
        List<RubbishItem> list = new List<RubbishItem>();
        for (int i = 0; i < transform.childCount; i++) {
            list.Add(transform.GetChild(i).GetComponent<RubbishItem>());
        }
        return list;
    }

    /**
     * 获取垃圾备忘录，记录垃圾id和位置坐标
    */
    public List<RubbishMemo> GetMemo() {
        List<RubbishMemo> list = new List<RubbishMemo>();
        RubbishItem item = null;
        
        for (int i = 0; i < transform.childCount; i++) {
            item = transform.GetChild(i).GetComponent<RubbishItem>();
            if (item == null)
                continue;
            list.Add(new RubbishMemo(item._id, item.transform.position));
        }
        return list;
    }

    // 获取第一个位置的垃圾数据
    public RubbishItem GetFirstItem() {
        if (transform.childCount == 0)
            return null;
        Transform tr = transform.GetChild(0);
        if (tr == null)
            return null;
        return tr.GetComponent<RubbishItem>();
    }

    // 获取匹配指定类型的，下一个垃圾卡片数据
    public RubbishItem GetNextAnswerItem(Quest q) {
        RubbishItem item = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            item = transform.GetChild(i).GetComponent<RubbishItem>();
            // Returns the first unsorted child in sibling order whose type matches.
            if (item != null && !item.IsSorted() && item._type == q.type)
                return item;
        }
        return null;
    }

    // 重置垃圾提示动画
    public void ResetRubbishItemAction() {
        RubbishItem item = null;
        for (int i = 0; i < transform.childCount; i++) {
            item = transform.GetChild(i).GetComponent<RubbishItem>();
            if (item != null && !item.IsSorted()) {
                // Only unsorted cards have their looping hint stopped.
                item.StopAnswerTweener();
            }
        }
    }

    public int GetUnSortedRubbishCount()
    {
        int count = 0;
        RubbishItem item = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            item = transform.GetChild(i).GetComponent<RubbishItem>();
            if (item != null && !item.isSorted) {
                count++;
            }
        }
        return count;
    }

    // 移除本容器内所有垃圾
    public void RemoveAllRubbishes() {
        // DestroyImmediate lets this loop end because it removes the child at once. Destroy waits
        // until the end of the frame, so childCount would never drop.
        while (transform.childCount > 0)
            DestroyImmediate(transform.GetChild(0).gameObject);
    }

    public bool IsAllRubbishSorted() {
        RubbishItem item = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            item = transform.GetChild(i).GetComponent<RubbishItem>();
            if (item != null && !item.isSorted)
                return false;
        }
        return true;
    }

    public void Show(bool show) {
        canvasGroup.alpha = show ? 1 : 0;
    }

    /**
    * 下落完成以后运行委托传来的函数
    * 垃圾下落动画
    */
    public void RubbishItemsFall(System.Action onAllFinished = null) {
        if (isFallingStatus) {
            Debug.Log("正在执行下落动画，不可以重复执行。");
            return;
        }

        // 获取垃圾卡牌列表（RubbishItem）
        List<RubbishItem> rubbishItems = GetAll();
        // With nothing to fall, the fall is finished at once.
        if (rubbishItems.Count == 0) {
            onAllFinished?.Invoke();
            return;
        }
        // 洗牌算法逐个输出垃圾
        if (randomFallOrder) {
            // The shuffle reorders only the local list. The drop timing becomes random, while
            // sibling order and final positions are unchanged.
            MyAlgorithm.KnuthDurstenfeldShuffle(rubbishItems);
        }

        RubbishItem item = null;
        int finishedCount = 0;
        Vector3 endPos;
        float delay = 0;
        isFallingStatus = true;
        for (int i = 0; i < rubbishItems.Count; i++) {
            item = rubbishItems[i];

            // 得到垃圾的位置信息
            endPos = item.transform.position;
            // 将垃圾整体向上移动10px
            item.transform.position = item.transform.position + new Vector3(0, 10 * this._canvas.scaleFactor, 0);
            
            // 垃圾图标下坠延迟0.05f，"哒"的下落
            Sequence s = DOTween.Sequence();
            // Each card waits its delay, then drops over initFallSpeed seconds to its recorded y.
            // It then makes one relative hop of height jumpPower lasting 0.3 s. Delays grow by
            // 0.05 s, so four cards start at 0, 0.05, 0.1 and 0.15 s.
            s.AppendInterval(delay)
                .Append(item.transform.DOMoveY(endPos.y, this.initFallSpeed).SetEase(this._ease))
                .Append(item.transform.DOJump(Vector3.zero, jumpPower, 1, 0.3f).SetRelative(true))
                .OnComplete(() => {
                    // finishedCount is one local shared by every callback. The last card to land
                    // matches the current child count, clears the flag and runs onAllFinished.
                    if (++finishedCount >= transform.childCount) {
                        isFallingStatus = false;
                        onAllFinished?.Invoke();
                    }
                });

            // 每个垃圾图标延迟0.05f生成一个
            delay += 0.05f;
        }
    }

    /**
     * 移除垃圾容器的Grid组件
    */
    public void RemoveAutoPositionComponent() {
        GridLayoutGroup grid = gameObject.GetComponent<GridLayoutGroup>();
        if (grid != null) {
            // Destroy is deferred to the end of the frame, so the grid can still position children
            // until then.
            Destroy(grid);
        }
    }
}
