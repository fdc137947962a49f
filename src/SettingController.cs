/*
 * Drag test. While the left button or first touch moves, moveObj follows the pointer, and image2
 * turns red whenever tr1 and tr2 overlap and white otherwise. On press tr1 moves to the end of its
 * parent's children so it draws on top. On release moveObj snaps back to its start position and
 * tr1 returns to its original sibling index. Start records both original values and turns on
 * multi-touch and mouse simulation from touches.
 */
using UnityEngine;
using UnityEngine.UI;

using Sister.Common;

public class SettingController : MonoBehaviour
{
    public GameObject moveObj;
    public RectTransform tr1;
    public RectTransform tr2;

    public Image image2;

    private Vector3 originPos;
    int originSiblingIndex;

    private void Start()
    {
        originPos = moveObj.transform.position;
        originSiblingIndex = moveObj.transform.GetSiblingIndex();

        Debug.Log("originSiblingIndex = " + originSiblingIndex);

        Debug.Log("SettingController-Start()");
        Debug.Log("Input.touchSupported = " + Input.touchSupported);
        Input.multiTouchEnabled = true;
        Input.simulateMouseWithTouches = true;
        Debug.Log("Input.touchSupported = " + Input.touchSupported);
        Debug.Log("Input.stylusTouchSupported = " + Input.stylusTouchSupported);

        Debug.Log("x = " + moveObj.transform.position + "y = " + moveObj.transform.position.y);
        Debug.Log("x2 = " + moveObj.transform.localPosition + "y2 = " + moveObj.transform.localPosition.y);
    }

    void Update()
    {
        // Because of the else-if chain, the press frame and the release frame do no dragging or
        // overlap check.
        if (Input.GetMouseButtonDown(0))
        {
            // 移动需要放到最上层，否则会出现被挡住情况，会导致拖动失败
            tr1.SetSiblingIndex(tr1.parent.childCount - 1);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("鼠标抬起");
            moveObj.transform.position = originPos;
            tr1.SetSiblingIndex(originSiblingIndex);
        } else if (Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved))
        {
            Debug.Log("ok");
            float valueX = Input.GetAxis("Mouse X");
            float valueY = Input.GetAxis("Mouse Y");
            Debug.Log("x = " + Input.mousePosition.x + ", y = " + Input.mousePosition.y);

            // Input.mousePosition is in screen pixels, so the object tracks the pointer only where
            // world units equal pixels, as on a Screen Space - Overlay canvas.
            moveObj.transform.position = Input.mousePosition;

            // The colour is re-evaluated every drag frame, so it flips back to white as soon as
            // the rectangles separate.
            if (Util.IsRectIntersectByOverlayMode(tr1, tr2))
            {
                image2.color = Color.red;
            } else
            {
                image2.color = Color.white;
            }
        }
    }
}
