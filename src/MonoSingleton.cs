using UnityEngine;

/// <summary>
/// 场景中的单例：换场景后重新查找，场景里没有时新建一个挂着它的物体
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T GetInstance()
    {
        // Unity's == null is also true for a destroyed object, so after a scene change the cached
        // instance is looked up again.
        if (instance == null)
        {
            instance = FindObjectOfType<T>();
            if (instance == null)
            {
                // When the scene has none, a bare object named after the type is made. Its
                // serialized fields are left unset.
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }
        return instance;
    }
}
