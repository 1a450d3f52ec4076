using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 池子数据容器类
/// </summary>
public class PoolData 
{
    //是我们同一种类型 对象 的父亲对象 方便将来层级管理
    public GameObject fatherObj;

    //对象都不想 真正的移除 我希望他用完之后 可以再次使用
    //那么 用什么办法去存储 他 让他下次能用得到呢？
    public List<GameObject> poolList;

    // 构造函数
    public PoolData(GameObject obj, GameObject poolObj)
    {
        //给fatherObj 赋值 并且 创建对应跟对象同名的空物体 并且 设置为池子对象的子物体
        fatherObj = new GameObject(obj.name);
        // Every pooled object of one name sits under this holder, and the holder sits under the
        // shared pool root.
        fatherObj.transform.parent = poolObj.transform;

        poolList = new List<GameObject>();
        // The object that caused this pool to be created becomes its first stored entry.
        PushObj(obj);
    }

    /// <summary>
    /// 往池子中 添加物体方法
    /// </summary>
    /// <param name="obj">往池子中 添加的具体物体</param>
    public void PushObj(GameObject obj)
    {
        //1、不想 让他继续存在在场景上 失活
        obj.SetActive(false);
        //2、往池子容器中 添加记录一下
        poolList.Add(obj);
        //3、设置父对象
        obj.transform.parent = fatherObj.transform;

    }
    // 取出池子中 对象的方法
    public GameObject GetObj()
    {
        // Callers must check that the list is not empty first, because index 0 of an empty list
        // throws.
        GameObject obj = poolList[0];
        //如何 取出来
        //1、从池子容器中 移除 2、让他激活 3、去掉父子关系
        poolList.RemoveAt(0);
        obj.SetActive(true);
        // Detached from the holder so the object lives at the scene root again.
        obj.transform.parent = null;

        return obj;
    }
}
