/// <summary>
/// The UI's dispatcher: views dispatch "<View>_<button>" keys and controllers listen for them.
/// </summary>
public class UIDispatcher : DispatcherBase<UIDispatcher, object[], string>
{
}
