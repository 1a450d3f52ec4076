using System.Collections;
using UnityEngine;

/// <summary>
/// 让不继承MonoBehaviour的类也能开协程：协程挂在一个过场景不销毁的物体上
/// </summary>
public class MonoMgr : SingletonBase<MonoMgr>
{
    private MonoController controller;

    public MonoMgr()
    {
        // Made once with the singleton. DontDestroyOnLoad keeps coroutines running across scene
        // loads.
        GameObject obj = new GameObject("MonoController");
        GameObject.DontDestroyOnLoad(obj);
        controller = obj.AddComponent<MonoController>();
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        return controller.StartCoroutine(routine);
    }

    private class MonoController : MonoBehaviour
    {
    }
}
