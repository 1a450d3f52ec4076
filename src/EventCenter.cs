using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// 事件中心：按事件名登记监听，触发时把参数交给它们
/// </summary>
public class EventCenter : SingletonBase<EventCenter>
{
    private Dictionary<string, UnityAction<object>> eventDic = new Dictionary<string, UnityAction<object>>();

    public void AddEventListener(string name, UnityAction<object> action)
    {
        if (eventDic.ContainsKey(name))
        {
            // Listeners are chained. The same action added twice runs twice, and they run in the
            // order added.
            eventDic[name] += action;
        }
        else
        {
            eventDic.Add(name, action);
        }
    }

    public void EventTrigger(string name, object info)
    {
        if (eventDic.ContainsKey(name))
        {
            // A name with no listeners does nothing.
            eventDic[name](info);
        }
    }
}
