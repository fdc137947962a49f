/*
 * Shows a gold bonus as "+N" and then removes itself through one of two DOTween animations.
 * Fly2Target lifts the whole object, while Fly2Target2 raises and fades the label and fades the
 * gold image.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GoldBonusHint : MonoBehaviour {

    public Text amountText;
    public Image goldImage;

	void Start () {
	
	}

	void Update () {
	
	}

    public void SetAmount(int amount) {
        amountText.text = string.Format("+{0}", amount);
    }

    public void Fly2Target(Vector3 target) {

        Sequence q = DOTween.Sequence();
        // SetRelative turns 0.1 into an upward displacement. The object is destroyed after 0.5 s
        // of movement plus a 0.5 s hold.
        q.Append(transform.DOMoveY(0.1f, 0.5f).SetRelative(true));
        q.AppendInterval(0.5f);
        q.OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    public void Fly2Target2(Vector3 target) {

        Sequence q = DOTween.Sequence();
        // Here only the label moves, 10 units up relative to its position, then holds 0.5 s and
        // fades over 0.3 s.
        q.Append(amountText.transform.DOMoveY(10, 0.5f).SetRelative(true));
        q.AppendInterval(0.5f);
        q.Append(amountText.DOFade(0, 0.3f));

        // The two sequences run in parallel, and the destroy is attached to q2 alone. q2 completes
        // 0.8 s after the call.
        Sequence q2 = DOTween.Sequence();
        q2.AppendInterval(0.5f);
        q2.Append(goldImage.DOFade(0, 0.3f));
        q2.OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
