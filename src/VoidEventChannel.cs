using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 无参数的事件频道
/// </summary>
public class VoidEventChannel : ScriptableObject
{
    public event UnityAction OnEventRaised;

    public void Broadcast()
    {
        if (OnEventRaised != null)
        {
            OnEventRaised();
        }
    }
}
