/*
 * Builds the UI objects of the scenes in code. Each builder makes a GameObject with a
 * RectTransform, parents it without keeping its world position, and adds one component; Image,
 * Text, Button and Toggle stack on Node, so every x, y, w, h is a local position and size in the
 * parent's units.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // Small builders for the objects the editor would hold: canvases, images, texts, buttons, toggles.
    public static class Ui
    {
        public static Canvas Canvas(string name, RenderMode mode, int sortingOrder = 0, Transform parent = null)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            // Passing false keeps the local values, so a canvas made under a parent lines up with
            // that parent.
            if (parent != null) go.transform.SetParent(parent, false);
            Canvas canvas = go.AddComponent<Canvas>();
            canvas.sortingOrder = sortingOrder;
            canvas.renderMode = mode;
            return canvas;
        }

        public static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            RectTransform rt = (RectTransform)go.transform;
            // With false the parent's scale and position are not offset, so x and y land as given
            // in the parent's space.
            if (parent != null) rt.SetParent(parent, false);
            rt.localPosition = new Vector3(x, y, 0);
            rt.sizeDelta = new Vector2(w, h);
            return go;
        }

        // Fills its parent.
        public static GameObject Stretch(string name, Transform parent)
        {
            // The size is zero, so with anchors spread from 0 to 1 the rect matches its parent's
            // exactly.
            GameObject go = Node(name, parent, 0, 0, 0, 0);
            RectTransform rt = (RectTransform)go.transform;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            return go;
        }

        public static Image Image(string name, Transform parent, string sprite, float x = 0, float y = 0, float w = 100, float h = 100, bool raycast = true)
        {
            Image image = Node(name, parent, x, y, w, h).AddComponent<Image>();
            // A null sprite name leaves the image with no sprite; otherwise the sprite is sized w
            // by h, the same as the node.
            image.sprite = sprite == null ? null : Sprite.CreatePlaceholder(sprite, w, h);
            image.raycastTarget = raycast;
            return image;
        }

        // A full-screen image that takes raycasts, as a dialog's background or a blocking screen.
        public static Image Blocker(string name, Transform parent)
        {
            Image image = Stretch(name, parent).AddComponent<Image>();
            image.color = new Color(0, 0, 0, 0.5f);
            return image;
        }

        public static Text Text(string name, Transform parent, string text, float x = 0, float y = 0, float w = 200, float h = 50)
        {
            Text t = Node(name, parent, x, y, w, h).AddComponent<Text>();
            t.text = text;
            // Labels never take raycasts, so a label laid over a button does not swallow its
            // clicks.
            t.raycastTarget = false;
            return t;
        }

        // A button with a label child; the click calls target's method, as a call set in the inspector.
        public static Button Button(string name, Transform parent, string label, float x, float y, Object target = null, string method = null, float w = 200, float h = 80)
        {
            // The button's image keeps raycast on, the Image default, so it receives the clicks.
            Image image = Image(name, parent, "button", x, y, w, h);
            Button button = image.gameObject.AddComponent<Button>();
            button.targetGraphic = image;
            // The label fills the whole button, centred on it.
            if (label != null) Text("Text", image.transform, label, 0, 0, w, h);
            // The call is added only when a target is given; callers passing null attach their own
            // behaviour.
            if (target != null) button.onClick.AddPersistentListener(target, method);
            return button;
        }

        public static Toggle Toggle(string name, Transform parent, string label, float x, float y, float w = 120, float h = 80)
        {
            Image image = Image(name, parent, "toggle", x, y, w, h);
            Toggle toggle = image.gameObject.AddComponent<Toggle>();
            toggle.targetGraphic = image;
            if (label != null) Text("Text", image.transform, label, 0, 0, w, h);
            return toggle;
        }

        /// <summary>
        /// The clip is named but empty: zero samples, one channel, 44100 Hz, not streamed.
        /// </summary>
        public static AudioClip Clip(string name) { return AudioClip.Create(name, 0, 1, 44100, false); }
    }
}
