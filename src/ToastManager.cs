using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On GameMaster's toast canvas. New toasts appear at the centre and push the older ones up.
/// </summary>
public class ToastManager : MonoBehaviour
{
    public Toast toastPrefab;

    private static ToastManager instance;

    // 当前显示中的 Toast，最新的在最后
    private List<Toast> _toasts = new List<Toast>();

    void Awake()
    {
        instance = this;
    }

    public static ToastManager GetInstance()
    {
        return instance;
    }

    public void CreatToast(string text)
    {
        Toast toast = Instantiate(toastPrefab, transform);
        toast.transform.localScale = Vector3.one;
        toast.transform.localPosition = Vector3.zero;
        _toasts.Add(toast);
        // 消失时从列表中移除
        toast.InitToast(text, () =>
        {
            _toasts.Remove(toast);
        });

        // 旧的 Toast 依次上移：倒数第二个移 1 格，倒数第三个移 2 格……
        int k = 1;
        for (int i = _toasts.Count - 2; i >= 0; i--)
        {
            _toasts[i].Move(0.2f, k);
            k++;
        }
    }
}
