/*
 * Shows a hint text at full opacity and hides it either at once or with a 0.5 s fade.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TouchHint : MonoBehaviour
{
    public Text hintText;
    public CanvasGroup canvasGroup;

    private Tweener tweener;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetText(string text)
    {
        this.hintText.text = text;
    }

    public void ShowTouchHint(string text = null)
    {
        // Kills an unfinished fade so it cannot keep lowering alpha after the hint is shown again.
        if (tweener != null && tweener.IsActive() && tweener.IsPlaying())
        {
            tweener.Kill();
            tweener = null;
        }
        canvasGroup.alpha = 1;
        // Called with no argument, the text is set to null.
        hintText.text = text;
    }

    public void HideTouchHint(bool immediately = false)
    {
        if (immediately)
        {
            canvasGroup.alpha = 0;
        }
        else
        {
            tweener = canvasGroup.DOFade(0, 0.5f);
        }
    }
}
