/// <summary>
/// 标题场景：开始时显示主界面
/// </summary>
public class MainManager : MonoSingleton<MainManager>
{
    public bool isBuyed;

    void Start()
    {
        // The panel is loaded from "UI/MainPanel".
        UIManager.GetInstance().ShowPanel<MainPanel>("MainPanel");
    }
}
