/// <summary>
/// Subclass of YeNoDialog whose Start only runs the base start-up.
/// </summary>
public class CommonDialog : YeNoDialog
{
    protected override void Start()
    {
        base.Start();
    }
}
