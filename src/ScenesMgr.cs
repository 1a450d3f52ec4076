using System.Collections;
using UnityEngine;
using UnityEngine.Events;

using UnityEngine.SceneManagement;


/// <summary>
/// 场景管理器（单例模式管理 ）
/// 核心目的： 
///     集中记录场景加载的异步同步进度（ 根据选择的优化 或 体验 来加 是否使用 异步 ）
///     （为了 以后 写可视化加载面板 方便扩展 ）
///     
/// </summary>
public class ScenesMgr : SingletonBase<ScenesMgr>
{

    ///注意！改模块涉及到游戏场景的管理切换
    ///在游戏开发当中 直接封装到这个管理器中 ，然后再整理代码 就行非常方便
    /// 记录一些跳转场景常用的知识
    ///     1.中文不可以当场景名
    ///     2.到另一个新场景后，会自动移除当前切换的场景
    ///     3.可以过场景切换的参数


    #region 关于场景切换 的相关方法

    /// <summary>
    /// 同步场景切换
    /// </summary>
    /// <param name="name"></param>
    /// <param name="fun"></param>
    public void LoadScene(string name, UnityAction fun)
    {
        //此方法不用再使用协程中的yield
        SceneManager.LoadScene(name);
        // SceneManager.LoadScene completes the load in the next frame, so fun runs before the new
        // scene's objects exist. fun must not be null here, while the async version checks for
        // null.
        fun();  //此时场景加载能再加载完毕后再去进入回调函数
    }

    /// <summary>
    /// 异步场景切换
    /// </summary>
    /// <param name="name"></param>
    /// <param name="fun"></param>
    public void LoadSceneAsyn(string name, UnityAction fun)
    {
        //开启异步切换协程
        SingletonBase<MonoMgr>.GetInstance().StartCoroutine
            (ReallyLoadSceneAsyn(name, fun));
    }

    /// <summary>
    /// 真正的 异步切换
    /// </summary>
    /// <param name="name"></param>
    /// <param name="fun"></param>
    /// <returns></returns>
    IEnumerator ReallyLoadSceneAsyn(string name, UnityAction fun)
    {
        //记录 异步加载操作的相关信息
        AsyncOperation ao =
            SceneManager.LoadSceneAsync(name);


        //是否加载完成
        while (!ao.isDone)
        {
            //方便 外面相关相关界面 做加载进度条更新 进度值
            //会根据你传入的 委托去执行（外部调委托是在这 内部）
            //使用中转站来存储 
            SingletonBase<EventCenter>.GetInstance().EventTrigger("进度条更新", ao.progress);
            // Progress is published under the event name 进度条更新 before each one-frame wait. The
            // frame on which isDone turns true is never published from this loop.
            yield return ao.progress;
        }
        
        //场景加载完 加载完 场景上的对象 更新完

        //通过这样 传入的委托 让ao进行回调函数
        if (fun != null)
        {
            // fun is optional here and runs only after the new scene has finished loading.
            fun();
        }


    }

    #endregion


}
