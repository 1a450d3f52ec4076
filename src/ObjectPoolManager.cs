using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特效对象池：按预制体复用未激活的实例，没有就新建
/// </summary>
public class ObjectPoolManager
{
    /// <summary>
    /// Pools are keyed by the prefab itself, and one list is kept per prefab.
    /// </summary>
    private static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Release(GameObject prefab, Vector3 position)
    {
        if (!pools.ContainsKey(prefab))
        {
            pools.Add(prefab, new List<GameObject>());
        }
        List<GameObject> pool = pools[prefab];
        // 换场景后被销毁的实例不再用
        pool.RemoveAll(obj => obj == null);

        // An inactive instance counts as free, so an effect is reused only after it deactivates.
        GameObject instance = pool.Find(obj => !obj.activeSelf);
        if (instance == null)
        {
            instance = Object.Instantiate(prefab);
            pool.Add(instance);
        }
        // The position is set before SetActive, so OnEnable already sees the new spot.
        instance.transform.position = position;
        instance.SetActive(true);
        return instance;
    }
}
