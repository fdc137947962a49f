/*
 * A rubbish card that carries its definition fields, a sorted flag and its visual effects. Start
 * attaches EventTrigger entries for pointer down, up and click, and each entry forwards this card
 * to the game controller through SendMessage. The remaining methods are effects that other code
 * triggers: a sprite from Resources, a shake, a floating label from the Prefabs singleton, and a
 * looping punch-scale hint that StopAnswerTweener ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/**
 * 垃圾类型 id、type、name、desc、texture
 * 垃圾分类正确执行动画
 * 垃圾点击提示动画
 * 垃圾分类描述信息显示 特效（淡出的，不移动的）
*/
public class RubbishItem : MonoBehaviour
{
    public int _id;

    public RubbishType _type;

    public string _name;

    public string _desc;

    public string _texture;

    public bool isSorted;

    private Tweener _answerTweener;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("RubbishItem-Start()");
        AddEventTrigger(this.gameObject.transform, EventTriggerType.PointerDown, OnEventDown);
        AddEventTrigger(this.gameObject.transform, EventTriggerType.PointerUp, OnEventUp);
        AddEventTrigger(this.gameObject.transform, EventTriggerType.PointerClick, OnEventClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public bool IsSorted() {
        return isSorted;
    }

    public void SetSorted(bool flag) {
        this.isSorted = flag;
    }

    public void AddEventTrigger(Transform insObject, EventTriggerType eventType, UnityEngine.Events.UnityAction<BaseEventData> myFunction){
        // Reuses an existing EventTrigger if one is present. Each call appends a new entry, so
        // registering one event type twice makes its handler fire twice.
        EventTrigger trigger = insObject.GetComponent<EventTrigger>();
        if (trigger == null) {
            trigger = insObject.gameObject.AddComponent<EventTrigger>();
        }
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback.AddListener(myFunction);
        trigger.triggers.Add(entry);
    }

    public void OnEventDown(BaseEventData data) {
        Debug.Log("RubbishItem-OnEventDown()："+_id);
        Sister.Common.Util.FindGameController().SendMessage("OnRubbishItemEventDown", this);
    }

    public void OnEventUp(BaseEventData data) {
        Debug.Log("RubbishItem-OnEventUp()："+_id);
        Sister.Common.Util.FindGameController().SendMessage("OnRubbishItemEventUp", this);
    }

    public void OnEventClick(BaseEventData data) {
        Debug.Log("RubbishItem-OnEventClick()："+_id);
        Sister.Common.Util.FindGameController().SendMessage("OnRubbishItemEventClick", this);
    }

    /**
     * 显示动态加载的图片
    */
    public void SetImageById() {
        string path = "items/" + this._texture;
        // If no sprite exists at this Resources path, Resources.Load returns null and the image is
        // left without a sprite.
        gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
    }

    public void Shake() {
        this.transform.DOShakePosition(0.5f, 5);
    }

    /// <summary>
    /// 播放垃圾分类文字显示特效
    /// </summary>
    public void ShowSortDescText() {
        FloatingEffect fe = GameObject.Instantiate(Prefabs.instance.sortDescText);
        // The label is parented beside the card rather than under it, so the card's own scale
        // tweens do not act on it.
        fe.transform.SetParent(this.transform.parent);
        fe.transform.localScale = Vector3.one;
        fe.transform.position = this.transform.position;
        string str = null;
        // A null or blank description shows the name alone. Otherwise both are shown, so name Can
        // with desc metal gives Can(metal).
        if (_desc == null || _desc.Trim().Length == 0) {
            str = _name;
        } else {
            str = $"{_name}({_desc})";
        }
        fe.Float(this.transform.position, str);
    }

    /// <summary>
    /// 垃圾提示动画
    /// </summary>
    public void AnswerHint() {
        // The guard keeps repeated hints from stacking. A loop count of -1 repeats the punch until
        // the tween is killed.
        if (this._answerTweener != null) {
            return;
        }
        // 缩放动画
        this._answerTweener = this.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0), 0.5f, 2).SetLoops(-1);
    }

    /// <summary>
    /// 停止垃圾动画
    /// </summary>
    public void StopAnswerTweener() {
        // The reference is cleared only after a kill, which lets AnswerHint start a new loop
        // afterwards.
        if (this._answerTweener != null && this._answerTweener.IsPlaying()) {
            this._answerTweener.Kill();
            this._answerTweener = null;
        }
    }
}
