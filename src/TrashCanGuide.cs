/*
 * Shows a guide hand over one of four trash-can points chosen by rubbish type, and hides it again;
 * Start records the hand's resting position for ShowGuide.
 */
using UnityEngine;
using DG.Tweening;

public class TrashCanGuide : MonoBehaviour
{
    /// <summary>
    /// Read by index 0 to 3 for recycling, dry, wet and injurant, so it needs at least four
    /// entries.
    /// </summary>
    public Transform[] points;
    public GameObject guideHand;
    public bool showAnim;
    private Vector3 handOriginPos;
    private Tweener _tweener;

    void Start()
    {
        handOriginPos = guideHand.transform.localPosition;
        HideGuide();
    }

    void Update()
    {
    }

    public void HideGuide()
    {
        if (showAnim && _tweener != null && _tweener.IsActive() && _tweener.IsPlaying())
        {
            _tweener.Kill();
        }
        guideHand.SetActive(false);
    }

    public void ShowGuide(RubbishType type)
    {
        guideHand.SetActive(true);
        Transform aim = null;
        switch (type)
        {
            case RubbishType.RECYCLING:
                aim = points[0];
                break;
            case RubbishType.DRY:
                aim = points[1];
                break;
            case RubbishType.WET:
                aim = points[2];
                break;
            case RubbishType.INJURANT:
                aim = points[3];
                break;
        }
        // Only x comes from the target; y and z come from the rest position, which also clears any
        // offset left by a killed tween.
        guideHand.transform.localPosition = new Vector3(aim.localPosition.x, handOriginPos.y, handOriginPos.z);
        if (showAnim)
        {
            // Moves y by -10 relative over 0.3 seconds, looping back and forth indefinitely until
            // HideGuide kills it.
            _tweener = guideHand.transform.DOLocalMoveY(-10, 0.3f).SetRelative(true).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
