using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class QuestHint : MonoBehaviour
{
    public Text hintText;

    // Start is called before the first frame update
    void Start()
    {
        // 初始为缩放为都为0
        gameObject.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 执行方法
    /// 提示移动到任务栏并缩小，动画执行完毕后销毁自身
    /// </summary>
    public void OnTweenComplete() {
        // Requires an object tagged QuestTagText in the scene, or .transform throws.
        Transform tr = GameObject.FindGameObjectWithTag("QuestTagText").transform;
        Sequence s = DOTween.Sequence();
        // Append returns the Sequence, so SetEase applies to the whole sequence. Insert(1, ...)
        // starts the shrink at one second, alongside the move.
        s.AppendInterval(1)
            .Append(this.transform.DOMove(tr.position, 0.3f)).SetEase(Ease.InQuad)
            .Insert(1, this.transform.DOScale(Vector3.zero, 0.3f))
            // 动画结束以后执行下一步
            .OnComplete(() => {
                // Notifies the game controller before destroying itself.
                DelayDestroy();

                // 跳动一下倒垃圾的任务栏目
                tr.DOPunchScale(new Vector3(0, 0.3f, 0), 1, 6);
            });
    }

    /**
     * 方法：销毁自身
    */
    public void DelayDestroy() {
        // 调用game控制器，让垃圾卡牌重新显示
        Sister.Common.Util.FindGameController().SendMessage("OnLevelQuestHintFinished");
        // 销毁自身
        Destroy(gameObject);
    }
}
