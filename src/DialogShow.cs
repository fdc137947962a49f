/// <summary>
/// 弹窗显示方式
/// </summary>
public enum DialogShow
{
    STACK // 叠加在已打开的弹窗之上
}
