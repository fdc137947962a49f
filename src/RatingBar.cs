/*
 * Lights the first score stars of a row, either at once or one after another with an animation.
 */
using UnityEngine;

public class RatingBar : MonoBehaviour
{
    public RatingStar[] stars;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetScore(int score)
    {
        Debug.Log("SetScore(): " + score);
        for (int i = 0; i < stars.Length; i++)
        {
            // A score of 0 or less lights none; a score at or above stars.Length lights all.
            stars[i].SetHighlight(i < score);
        }
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    public void SetScoreWithEffect(int score)
    {
        Debug.Log("SetScoreWithEffect(): " + score);
        // Clears every star first; a score of 3 then schedules stars 0, 1 and 2 at 0, 0.3 and 0.6
        // s.
        Reset();
        float delay = 0;
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < score)
            {
                stars[i].SetHighlightWithEffect(delay);
                delay += 0.3f;
            }
        }
    }

    private void Reset()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetHighlight(false);
        }
    }

}
