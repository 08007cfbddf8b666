/// <summary>
/// A controller that UIViewMgr opens by its window id.
/// </summary>
public interface ISystemCtrl
{
    void OpenView(UIASSETS_ID type);
}
