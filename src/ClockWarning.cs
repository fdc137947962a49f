/*
 * Pops up a remaining-time warning and removes it by itself. Start moves the object to local y 20
 * over 0.3 s, holds it one second and then destroys it. SetTime only fills in the seconds left.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClockWarning : MonoBehaviour
{
    public Text msgText;

    // Use this for initialization
	void Start () {

        Sequence q = DOTween.Sequence();
        // DOLocalMoveY is not relative here, so the object ends at local y 20 wherever it started.
        q.Append(transform.DOLocalMoveY(20, 0.3f));
        q.AppendInterval(1);
        q.OnComplete(() =>
        {
            Destroy(gameObject);
        });
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void SetTime(int time)
    {
        msgText.text = string.Format("还剩{0}秒", time);
    }
}
