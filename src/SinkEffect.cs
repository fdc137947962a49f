/*
 * Sinking label effect. Sink sets the optional text, moves the object down by offset over duration
 * seconds and then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SinkEffect : MonoBehaviour {

    public Text _text;
    public float offset = 0.3f;
    public float duration = 0.5f;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Sink(Vector3 start, string text)
    {
        if (_text != null)
        {
            _text.text = text;
        }

        // SetRelative makes -offset a displacement. With the defaults, the object ends 0.3 world
        // units below where it was, after 0.5 s.
        transform.DOMoveY(-offset, duration).SetRelative(true).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
