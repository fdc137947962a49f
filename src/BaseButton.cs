/*
 * Start hooks OnButtonClick to this object's Button, if there is one; overrides call base to keep
 * the default click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseButton : MonoBehaviour
{
    protected Button button;

    protected virtual void Start()
    {
        button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnButtonClick);
        }
    }

    /// <summary>
    /// 点击时播放按钮音效
    /// </summary>
    public virtual void OnButtonClick()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
    }
}
