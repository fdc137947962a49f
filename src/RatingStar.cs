/*
 * Shows a star as lit by activating its highlight image, optionally after a delay with a shrink-in
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RatingStar : MonoBehaviour
{
    public Image imageGray;
    public Image imageH;

    private bool isHighlight;
    // Use this for initialization
    void Start()
    {
        // Reapplies the stored state, so a SetHighlight call made before Start is kept.
        SetHighlight(isHighlight);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool IsHighlight()
    {
        return isHighlight;
    }

    public void SetHighlight(bool highlight)
    {
        isHighlight = highlight;
        imageH.gameObject.SetActive(highlight);
    }

    public void SetHighlightWithEffect(float delay)
    {
        Timer.Schedule(this, delay, () =>
        {
            SetHighlight(true);
            // Saves the current scale before tripling it, then tweens back to that scale over 0.3
            // s.
            Vector3 targetScale = imageH.transform.localScale;
            imageH.transform.localScale *= 3;
            imageH.transform.DOScale(targetScale, 0.3f).SetEase(Ease.OutQuad).OnComplete(delegate ()
            {
            });
        });
    }
}
