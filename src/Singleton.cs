/// <summary>
/// One shared instance of T, made on first use.
/// </summary>
public static class Singleton<T> where T : class, new()
{
    static T s_instance;

    public static T Instance => s_instance ??= new T();
}
