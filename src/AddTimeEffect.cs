/*
 * Shows a short-lived burst for added time. On Start it spawns numToSpawn particles at the origin
 * through ParticleFactory, plays the power-up sound and schedules its own GameObject for
 * destruction one second later. SetTime fills the hint label with the added seconds, prefixed by a
 * plus sign.
 */
using DG.Tweening;
using PE2D;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class AddTimeEffect : MonoBehaviour
{
    public Text hintText;

    public float speedOffset = 0.01f;
    public PE2D.WrapAroundType wrapAround;

    public float lengthMultiplier = 40;

    public int numToSpawn = 200;

    public Color color;

    // Use this for initialization
	void Start () {
	    SpawnExplosion(Vector2.zero);

	    Sound.instance.Play(Sound.Others.PowerUp, 1);

        // The delayed destroy starts counting at Start, so SetTime has to be called within that
        // second for the label to be seen.
        Destroy(gameObject, 1);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Writes the label as "+N秒", for example "+30秒" for 30.
    /// </summary>
    public void SetTime(int time)
    {
        hintText.text = string.Format("+{0}秒", time);
    }

    private void SpawnExplosion(Vector2 position)
    {
        float hue1 = Random.Range(0, 6);
        float hue2 = (hue1 + Random.Range(0, 2)) % 6;
        Color color1 = StaticExtensions.Color.FromHSV(hue1, 0.5f, 1);
        Color color2 = StaticExtensions.Color.FromHSV(hue2, 0.5f, 1);

        for (var i = 0; i < numToSpawn; i++)
        {
            // Random.Range(1f, 10f) gives r in [1, 10], so 1 - 1/r lies between 0 and 0.9 and the
            // speed between 0 and 16.2 × speedOffset. With the default 0.01 and r = 2, the speed
            // is 18 × 0.5 × 0.01 = 0.09.
            float randomSpeed = (18 *
                                 (1 - 1f /
                                  (Random.Range(1f, 10f))) *
                                 speedOffset);


            ParticleBuilder pb = new ParticleBuilder
            {
                velocity = StaticExtensions.Random.RandomVector2(randomSpeed, randomSpeed),
                wrapAroundType = wrapAround,
                lengthMultiplier = lengthMultiplier,
                velocityDampModifier = 0.94f,
                removeWhenAlphaReachesThreshold = true
            };

            Color colorLerp = Color.Lerp(color1, color2, Random.Range(0, 1));

            float spinAngle = 320;
            Vector2 size = new Vector2(2, 1);
            ParticleFactory.instance.CreateParticle(position, color, spinAngle, size, pb);
        }
    }
}
