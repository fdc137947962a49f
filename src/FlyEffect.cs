using UnityEngine;
using DG.Tweening;

public class FlyEffect : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void Fly(Vector3 start, Vector3 end, TweenCallback onComplete)
    {
        transform.position = start;

        // The object is destroyed before the callback runs, so the callback must not use this
        // component's transform.
        transform.DOMove(end, 0.5f).OnComplete(() => {

            Destroy(gameObject);

            // A null onComplete would throw here.
            onComplete();
        });
    }
}
