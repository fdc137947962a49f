/*
 * Fades out a _2dxFX_Waterfall effect and then destroys it. After liveTime seconds a Timer sets
 * show to false and records the time. From then on, each Update sets fx._Alpha from the animation
 * curve until it reaches zero or below.
 */
using UnityEngine;

public class VisionEffect : MonoBehaviour {

    public _2dxFX_Waterfall fx;
    public AnimationCurve anm;

    public float liveTime = 1;

    public bool show = true;

    public float Mul = 1f;
    public float Speed = 1f;

    private float fadeStartTime;

    void Start () {
        Timer.Schedule(this, liveTime, () => {
            fadeStartTime = Time.time;
            show = false;
        });
    }
	
	
	void Update () {
        // Without an fx assigned, the fade never runs and the object stays.
        if (fx == null)
        {
            return;
        }

        if (!show)
        {
            // The curve is sampled at the time since the fade started.
            fx._Alpha = anm.Evaluate((Time.time - fadeStartTime) * Speed) * Mul;

            Debug.Log("Time.time: " + Time.time + ", fx._Alpha: " + fx._Alpha);

            // Destruction needs the scaled curve to reach zero or below. With Speed 2, the curve's
            // zero at time 1 is reached 0.5 s after the fade starts.
            if (fx._Alpha <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
