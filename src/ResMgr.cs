using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Loads assets through Resources, so every name is a path relative to a Resources folder.
/// </summary>
public class ResMgr : SingletonBase<ResMgr>
{
    #region 资源加载的同步和异步方法
    /// <summary>
    /// 同步加载资源
    /// 调用传参返回拿到的数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    public T Load<T>(string name) where T : UnityEngine.Object
    {
        // Resources.Load returns null when no asset of type T exists at that path.
        T res = Resources.Load<T>(name);
        //是GameObject 就实例化后返回
        if (res is GameObject)
        {
            // For prefabs the synchronous path always returns a new instance, never the prefab
            // asset itself.
            return GameObject.Instantiate(res);
        }
        else
        {
            // Assets that are not GameObjects are returned as loaded, with no instantiation.
            return res;
        }
    }

    /// <summary>
    /// 异步加载资源
    /// </summary>
    /// <param name="name"></param>
    /// <param name="callback"></param>
    public void LoadAsync<T>(string name, UnityEngine.Events.UnityAction<T> callback) where T:UnityEngine.Object
    {
        //协程异步加载 通过外面 传入进来的 委托 调用 处理加载完 应该拿到数据后 的逻辑
        SingletonBase<MonoMgr>.GetInstance().StartCoroutine(ReallyLoadAsync<T>(name, callback));
    }
    /// <summary>
    /// 专门用于 协程加载资源
    /// （真正使用了 迭代器和协程机制 的 加载资源方法）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    private IEnumerator ReallyLoadAsync<T>(String name, UnityAction<T> callback) where T : UnityEngine.Object
    {
        //就像 之前的 异步加载场景 一样 需要 resourcesRequest 来对象记录 异步加载资源 的 信息
        ResourceRequest rr = Resources.LoadAsync<T>(name);
        // Polls once per frame until loading finishes. Yielding the progress float only waits a
        // frame and carries no meaning to Unity.
        while (!rr.isDone)
        {
            //可以 在这里 继续 写 进度条更新的 逻辑
            //无非是 用到 rr 中的 进度相关的 API 
            yield return rr.progress;
        }

            //上面的 while 循环 退出后 进度条 加载完毕
            //让 外部的人 来 处理 加载进来资源 后应该做什么
            // 委托 帮助 处理后续逻辑

            // 1 、在外部 计算 好需要 做什么逻辑
            // 2、在加载资源 的异步方法处 通过传入委托 来 调用 传入的 ”后续处理逻辑“
            // （把 逻辑交由 外面处理 （或处理者））

            //相当于 写了 回调函数
        // A loaded prefab is instantiated, as Load does.
        if (rr.asset is GameObject)
        {
            callback(GameObject.Instantiate(rr.asset) as T);
        }
        else
        {
            callback(rr.asset as T);
        }

    }


    #endregion


}
