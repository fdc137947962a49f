/*
 * Floating text effect. Float sets the optional label, raises the object by offset world units
 * over duration seconds, holds one second and then destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FloatingEffect : MonoBehaviour
{

    public Text _text;
    public float offset = 0.5f;
    public float duration = 0.5f;

    // Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void Float(Vector3 start, string text)
    {
        if (_text != null)
        {
            _text.text = text;
        }

        Sequence q = DOTween.Sequence();
        // The target y is read from the current position when Float is called. With the defaults,
        // the object ends 0.5 above that position after 0.5 s.
        q.Append(transform.DOMoveY(transform.position.y + offset, duration));
        q.AppendInterval(1);
        q.OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
