/*
 * Wrong-answer feedback. SetTimeReduce shows "-N秒", and Start runs two parallel fades before the
 * object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WrongHint : MonoBehaviour
{
    public Text hintText;
    public Image wrongImage;

    // Use this for initialization
    void Start () {

        Disappear();
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void SetTimeReduce(int time)
    {
        hintText.text = string.Format("-{0}秒", time);
    }

    private void Disappear()
    {
        Sequence q = DOTween.Sequence();
        q.AppendInterval(0.5f);
        // The image fades from 0.5 s to 0.7 s after Start.
        q.Append(wrongImage.DOFade(0, 0.2f));

        Sequence q2 = DOTween.Sequence();
        q2.AppendInterval(1);
        q2.Append(hintText.DOFade(0, 0.5f));
        // The text fades from 1 s to 1.5 s, and the object is destroyed when that fade ends, after
        // the image is already gone.
        q2.OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
