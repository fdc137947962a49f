/*
 * Shows dialogs by cloning prefabs from an array indexed by DialogType, and tracks the open ones
 * in a list whose last entry is the top. The two callbacks fire only on the edges: opening the
 * first dialog, and closing the last one. Every close path goes through CloseDialog, so the list
 * and the callbacks stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One per scene. Opens dialog prefabs under dialogParent and keeps them on a stack; the newest
/// one is drawn on top.
/// </summary>
public class DialogController : MonoBehaviour
{
    // 弹窗预制体，下标为 (int)DialogType，本场景没有的为 null
    public BaseDialog[] dialogs;
    // 弹窗的父节点（Canvas）
    public Transform dialogParent;

    // 第一个弹窗打开时回调
    public System.Action onDialogsOpened;
    // 最后一个弹窗关闭时回调
    public System.Action onDialogsClosed;

    /// <summary>
    /// Set in Awake, so the most recently awoken controller is the one that BaseDialog.Close and
    /// the title buttons reach.
    /// </summary>
    public static DialogController instance;

    /// <summary>
    /// The order is the opening order; CloseCurrentDialog takes the last entry.
    /// </summary>
    private List<BaseDialog> _dialogStack = new List<BaseDialog>();

    void Awake()
    {
        instance = this;
    }

    public BaseDialog ShowDialog(DialogType type, DialogShow show)
    {
        BaseDialog dialog = Instantiate(dialogs[(int)type], dialogParent);
        // The scale is reset to one so the clone keeps its normal size under the canvas.
        dialog.transform.localScale = Vector3.one;
        // 新弹窗显示在所有已打开弹窗之上
        dialog.transform.SetAsLastSibling();

        _dialogStack.Add(dialog);
        // Only the move from zero to one open dialog fires: opening Skill and then Shop on top
        // calls it once.
        if (_dialogStack.Count == 1 && onDialogsOpened != null)
        {
            onDialogsOpened();
        }

        return dialog;
    }

    /// <summary>
    /// 打开确认弹窗，onYes / onNo 可为 null；无论点哪个按钮弹窗都会关闭。
    /// </summary>
    public CommonDialog ShowYesNoDialog(string title, string msg, System.Action onYes, System.Action onNo, DialogShow show)
    {
        // The cast needs the YesNo prefab to carry a CommonDialog, and its title and message
        // objects to hold a Text.
        CommonDialog dialog = (CommonDialog)ShowDialog(DialogType.YesNo, show);
        dialog.title.GetComponent<Text>().text = title;
        dialog.message.GetComponent<Text>().text = msg;
        dialog.onYesClick = onYes;
        dialog.onNoClick = onNo;

        return dialog;
    }

    /// <summary>
    /// 关闭最上层的弹窗
    /// </summary>
    public void CloseCurrentDialog()
    {
        if (_dialogStack.Count == 0)
        {
            return;
        }
        CloseDialog(_dialogStack[_dialogStack.Count - 1]);
    }

    public void CloseAllDialog()
    {
        // Each pass removes one entry from the top down, so the loop ends, and onDialogsClosed
        // fires once, at the last one.
        while (_dialogStack.Count > 0)
        {
            CloseCurrentDialog();
        }
    }

    /// <summary>
    /// 关闭指定弹窗；不在栈中的（已关闭的）弹窗不做处理。
    /// </summary>
    public void CloseDialog(BaseDialog dialog)
    {
        // Remove returns false for a dialog that is not in the list, so a second Close of the same
        // dialog does nothing.
        if (!_dialogStack.Remove(dialog))
        {
            return;
        }

        // An entry whose object is already destroyed compares equal to null; it is still taken off
        // the list, but Destroy is skipped.
        if (dialog != null)
        {
            Destroy(dialog.gameObject);
        }

        if (_dialogStack.Count == 0 && onDialogsClosed != null)
        {
            onDialogsClosed();
        }
    }

    public bool IsDialogShowing()
    {
        return _dialogStack.Count > 0;
    }
}
