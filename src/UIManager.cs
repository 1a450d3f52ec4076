using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// UI管理器：一个过场景不销毁的Canvas，每个层级一个子物体；面板从Resources的UI/下异步加载
/// </summary>
public class UIManager : SingletonBase<UIManager>
{
    private Dictionary<string, BasePanel> panelDic = new Dictionary<string, BasePanel>();

    private Transform bot;
    private Transform mid;
    private Transform top;
    private Transform system;

    public UIManager()
    {
        GameObject canvas = new GameObject("Canvas");
        GameObject.DontDestroyOnLoad(canvas);
        bot = CreateLayer("Bot", canvas);
        mid = CreateLayer("Mid", canvas);
        top = CreateLayer("Top", canvas);
        system = CreateLayer("System", canvas);
    }

    private Transform CreateLayer(string layerName, GameObject canvas)
    {
        Transform layer = new GameObject(layerName).transform;
        layer.parent = canvas.transform;
        return layer;
    }

    /// <summary>
    /// 已显示的面板再调一次ShowMe和回调；否则异步加载，放到对应层级
    /// </summary>
    public void ShowPanel<T>(string panelName, E_UI_Layer layer = E_UI_Layer.Mid, UnityAction<T> callBack = null) where T : BasePanel
    {
        if (panelDic.ContainsKey(panelName))
        {
            panelDic[panelName].ShowMe();
            if (callBack != null)
            {
                callBack(panelDic[panelName] as T);
            }
            return;
        }

        ResMgr.GetInstance().LoadAsync<GameObject>("UI/" + panelName, (obj) =>
        {
            Transform father = bot;
            switch (layer)
            {
                case E_UI_Layer.Mid:
                    father = mid;
                    break;
                case E_UI_Layer.Top:
                    father = top;
                    break;
                case E_UI_Layer.System:
                    father = system;
                    break;
            }
            obj.transform.parent = father;

            T panel = obj.GetComponent<T>();
            panelDic[panelName] = panel;
            if (callBack != null)
            {
                callBack(panel);
            }
            panel.ShowMe();
        });
    }

    /// <summary>
    /// 隐藏并销毁面板；没有显示时什么也不做
    /// </summary>
    public void HidePanel(string panelName)
    {
        if (panelDic.ContainsKey(panelName))
        {
            panelDic[panelName].HideMe();
            GameObject.Destroy(panelDic[panelName].gameObject);
            panelDic.Remove(panelName);
        }
    }
}
