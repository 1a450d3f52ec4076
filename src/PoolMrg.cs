using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 池子对象管理模块
/// </summary>
public class PoolMrg : SingletonBase<PoolMrg>
{
    #region 缓存池相关方法

    //所有池子对象的 父对象
    private GameObject poolObj;

    // 缓存池容器 外部为了 方便去获取 池子的数量
    public Dictionary<string, PoolData> poolDic = new Dictionary<string, PoolData>();

    // 回调参数 是方便 等会外面 拿到取出来的游戏对象
    public void GetObj(string name,UnityAction<GameObject> callback)
    {
        // A stored object is reused only when this name's pool holds one. Otherwise the asset at
        // path name is loaded asynchronously, so the callback can run on a later frame.
        if (poolDic.ContainsKey(name) && poolDic[name].poolList.Count > 0)
        {
            callback(poolDic[name].GetObj());
        }
        else
        {
            //让外部来拿到  而不是 被动通过
            ResMgr.GetInstance().LoadAsync<GameObject>(name, (obj) =>
            {
                //通过改名 解决 生成的时候问题
                obj.name = name;
                callback(obj);
            });           
        }
    }

    /// <summary>
    /// 存储池子对象
    /// </summary>
    /// <param name="name">取的池子名字</param>
    /// <param name="obj">具体传递的池子对象</param>
    public void PushObj(string name, GameObject obj)
    {
        //没存过 就建一个 池子的 父对象（衣柜） 不加这个判断 有的时候会出问题
        if (poolObj == null)
        {
            // The root is created lazily, including again after Clear has dropped the reference.
            poolObj = new GameObject("Pool");
        }

        // name is both the pool key and the Resources path used by GetObj, so objects are reused
        // only if they are pushed under the name they are later requested by.
        if (poolDic.ContainsKey(name))
        {
            poolDic[name].PushObj(obj);
        }
        //还没有 他那个 类型 抽屉时
        else
        {
            // 是很多个 名字一样的对象 放在 一个 抽屉里  
            //  这里 需要 写一个 池子容器所有对象的 父对象（衣柜） 它是为了 好处理层级关系 不乱 方便管理
            poolDic.Add(name, new PoolData(obj, poolObj));
        }
    }

    /// <summary>
    /// 清空池子的方法
    /// 用于 场景切换时
    /// </summary>
    public void Clear()
    {
        // Only the references are dropped. Nothing here destroys the pooled objects or the root.
        poolDic.Clear();

        //把 池子对象 清空 下次使用会重新创建
        poolObj = null;
    }
    #endregion
}
