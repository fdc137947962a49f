/*
 * Runs the tutorial overlay. On first use it creates one GuideLayer from a prefab under the
 * canvas, highlights a target, and places the message box below the highlight; sorting mode also
 * animates a swipe hand toward a trash can. Showing and closing are reported to the game
 * controller through SendMessage. Progress is counted in finishedStep: after OnCurStepFinished has
 * been called MAX_STEP times the layer is destroyed and IsFinished becomes true. The layer can
 * also close itself, which reaches OnGuideLayerClosed through the callback set when it is created.
 */
using Sister.Common;
using UnityEngine;
using UnityEngine.UI;

public class GuideController : MonoBehaviour
{
    public Canvas _canvas;
    public GuideLayer GuideLayerPrefab;

    /// <summary>
    /// Number of OnCurStepFinished calls after which the guide counts as finished.
    /// </summary>
    private const int MAX_STEP = 2;
    private int finishedStep = 0;

    private bool isGuiding = false;

    private const float MESSAGEBOX_SPACE = 0.3f;

    public static GuideController instance;
    private GuideLayer guideLayer;

    public void Awake()
    {
        instance = this;
    }
    public void Start()
    {
    }

    public void GuideTargetHighlight(GameObject target, string msg)
    {
        guideLayer = GetGuideLayer();

        Transform tr = guideLayer.messagebox.transform;

        // 步骤1：选中目标
        guideLayer.SetModeTargetHighlight();
        guideLayer.ShowTargetHighlight(target);
        guideLayer.SetMessage(msg);

        // The message box is centred so its top edge sits space units below the highlight's bottom
        // edge. Example: mask y 0, target height 100, box height 60 gives 0 - 50 - 20 - 30 = -100.
        float targetHeight = guideLayer.unmaskImage.rectTransform.rect.height;
        float tipHeight = LayoutUtility.GetPreferredHeight(tr as RectTransform);
        Debug.Log("targetHeight = " + targetHeight + ", msgBoxHeight = " + tipHeight);

        Vector3 maskPos = guideLayer.unmaskImage.transform.localPosition;
        Debug.Log("maskPos: x = " + maskPos.x + ", y = " + maskPos.y);
        float space = 20;
        float msgBoxY = maskPos.y - targetHeight * 0.5f - space - tipHeight * 0.5f;
        guideLayer.messagebox.transform.localPosition = new Vector3(tr.localPosition.x, msgBoxY, tr.localPosition.z);

        isGuiding = true;
        NotifyGuideShow();
    }

    public void GuideSortMode(GameObject item, GameObject trashCan, string msg)
    {
        guideLayer = GetGuideLayer();

        Transform tr = guideLayer.messagebox.transform;

        // 步骤1：选中目标
        guideLayer.SetModeSwipe();
        guideLayer.ShowTargetHighlight(item);
        // The hand's end point comes from the trash can's world position, so the item and trash
        // can must already be placed when this runs.
        guideLayer.SetupSwipeHand(new Vector3(-0.3f, -0.3f, 0), trashCan.transform.position + new Vector3(-0.5f, -1, 0), 1f);
        guideLayer.SetMessage(msg);

        float targetHeight = guideLayer.unmaskImage.rectTransform.rect.height;
        float tipHeight = LayoutUtility.GetPreferredHeight(tr as RectTransform);
        Debug.Log("targetHeight = " + targetHeight + ", msgBoxHeight = " + tipHeight);

        Vector3 maskPos = guideLayer.unmaskImage.transform.localPosition;
        Debug.Log("maskPos: x = " + maskPos.x + ", y = " + maskPos.y);
        float space = 20;
        float msgBoxY = maskPos.y - targetHeight * 0.5f - space - tipHeight * 0.5f;
        guideLayer.messagebox.transform.localPosition = new Vector3(tr.localPosition.x, msgBoxY, tr.localPosition.z);

        isGuiding = true;
        NotifyGuideShow();
    }

    /// <summary>
    /// Creates the layer at most once per instance and wires the close callback at that moment.
    /// </summary>
    private GuideLayer GetGuideLayer()
    {
        if (guideLayer == null)
        {
            guideLayer = Instantiate(GuideLayerPrefab, _canvas.transform);
            guideLayer._onGuideLayerClosed = OnGuideLayerClosed;
        }
        return guideLayer;
    }

    public void FinishGuide()
    {
        isGuiding = false;
        // The layer may already be gone, closed through its own button.
        if (guideLayer != null)
        {
            // Destroy takes effect at the end of the frame; the field is not cleared, but Unity's
            // == then reports the destroyed object as null, so GetGuideLayer builds a new layer
            // next time.
            Destroy(guideLayer.gameObject);
        }
        NotifyGuideClosed();
    }

    public bool IsGuiding()
    {
        return isGuiding;
    }

    public bool IsFinished()
    {
        return finishedStep >= MAX_STEP;
    }

    /// <summary>
    /// Only checks the step count; it shows no guide content itself.
    /// </summary>
    public void GotoNextStep(GameObject target)
    {
        if (finishedStep >= MAX_STEP)
        {
            FinishGuide();
            isGuiding = false;
        } else
        {
            // 按照步骤显示
            isGuiding = true;
        }
    }

    public void OnCurStepFinished()
    {
        // With MAX_STEP 2, the first call makes 1 and the guide stays; the second makes 2 and
        // finishes it; later calls keep counting and call FinishGuide again.
        finishedStep++;
        if (IsFinished())
        {
            FinishGuide();
            isGuiding = false;
        }
    }

    /// <summary>
    /// Unlike FinishGuide, this neither destroys the layer nor advances finishedStep.
    /// </summary>
    private void OnGuideLayerClosed()
    {
        isGuiding = false;
        NotifyGuideClosed();
    }

    // 通知引导已开始
    private void NotifyGuideShow()
    {
        Util.FindGameController().SendMessage("OnGuideShow");
    }

    // 通知引导已结束
    private void NotifyGuideClosed()
    {
        Util.FindGameController().SendMessage("OnGuideClosed");
    }
}
