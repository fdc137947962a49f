using UnityEngine;

/// <summary>
/// Base of every dialog. Dialogs are opened and closed through DialogController.
/// </summary>
public class BaseDialog : MonoBehaviour
{
    public GameObject title;
    public GameObject message;

    protected virtual void Start()
    {
    }

    /// <summary>
    /// 关闭弹窗。已经关闭的弹窗再次关闭不做任何事。
    /// </summary>
    public void Close()
    {
        DialogController.instance.CloseDialog(this);
    }

    protected void ShowToast(string msg)
    {
        ToastManager.GetInstance().CreatToast(msg);
    }
}
