/*
 * Each time the object is enabled, it waits one second and then returns itself to PoolMrg under
 * its own name.
 */
using UnityEngine;

public class DelayPush : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("Push", 1);
    }

    /// <summary>
    /// 延迟Push方法
    /// </summary>
    private void Push()
    {
        // The object's name is the pool key. PoolMrg.GetObj renames loaded objects to their load
        // name, so this must stay unchanged.
        PoolMrg.GetInstance().PushObj(this.gameObject.name, this.gameObject);
    }
}
