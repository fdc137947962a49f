/*
 * Confirmation dialog base. Each button handler invokes its optional callback and then closes the
 * dialog.
 */
using UnityEngine;
using Sister.Common;

public class YeNoDialog : BaseDialog
{
    public System.Action onYesClick;
    public System.Action onNoClick;

    public virtual void OnYesClick()
    {
        if (onYesClick != null)
        {
            // The callback runs before Close, while the dialog still exists.
            onYesClick();
        }

        Close();
    }

    public virtual void OnNoClick()
    {
        if (onNoClick != null)
        {
            onNoClick();
        }

        Close();
    }
}
