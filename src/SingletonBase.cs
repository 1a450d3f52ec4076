/// <summary>
/// 不继承MonoBehaviour的单例基类，第一次调用时创建
/// </summary>
public class SingletonBase<T> where T : new()
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }
}
