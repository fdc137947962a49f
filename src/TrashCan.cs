/*
 * A toggle-driven bin that opens the TrashInfo dialog for its rubbish type and offers shake and
 * jump animations.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TrashCan : MonoBehaviour
{
    public RubbishType _type;
    public RectTransform collisionRect;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) { OnToggleClick(value); });
    }

    public void OnToggleClick(bool value)
    {
        // Runs for both on and off values; if a guide is active, it is finished and the trash-info
        // guide flag is saved.
        if (GuideController.instance.IsGuiding())
        {
            GuideController.instance.FinishGuide();
            MyPrefs.SetBool(MyPrefs.PREFS_GUIDE_TRASH_INFO, true);
        }
        GameState.curDialogRubbishType = _type;
        DialogController.instance.ShowDialog(DialogType.TrashInfo, DialogShow.STACK);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 超时报警的震动动画
    /// </summary>
    public void Shake()
    {

        transform.DOShakePosition(0.2f, 30, 10, 90f, false, true);
    }

    public void Jump()
    {
        // A relative target of zero makes a single hop 10 high that lands where it started.
        transform.DOLocalJump(new Vector3(0, 0, 0), 10, 1, 0.8f).SetRelative().SetEase(Ease.OutBounce);
    }
}
