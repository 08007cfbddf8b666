/// <summary>
/// One shared instance per controller or helper type, made on first use. Not a MonoBehaviour: the
/// controllers have constructors and are created with new.
/// </summary>
public class UISingleton<T> where T : class, new()
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new T();
            return s_Instance;
        }
    }

    /// <summary>
    /// Controllers release what they hold here; overrides call base.Dispose().
    /// </summary>
    public virtual void Dispose()
    {
    }
}
