using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 面板基类：Awake时按物体名记下子物体上的所有控件
/// </summary>
public class BasePanel : MonoBehaviour
{
    private Dictionary<string, List<UIBehaviour>> controlDic = new Dictionary<string, List<UIBehaviour>>();

    protected virtual void Awake()
    {
        // true includes inactive children, so controls hidden at Awake are still found. Several
        // controls on one object share one list.
        foreach (UIBehaviour control in gameObject.GetComponentsInChildren<UIBehaviour>(true))
        {
            string objName = control.gameObject.name;
            if (!controlDic.ContainsKey(objName))
            {
                controlDic.Add(objName, new List<UIBehaviour>());
            }
            controlDic[objName].Add(control);
        }
    }

    /// <summary>
    /// 按物体名和类型取控件
    /// </summary>
    protected T GetControl<T>(string controlName) where T : UIBehaviour
    {
        // The first control of type T under that name is returned; null when there is none.
        if (controlDic.ContainsKey(controlName))
        {
            foreach (UIBehaviour control in controlDic[controlName])
            {
                if (control is T)
                {
                    return control as T;
                }
            }
        }
        return null;
    }

    public virtual void ShowMe()
    {
    }

    public virtual void HideMe()
    {
    }
}
