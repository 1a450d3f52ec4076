/// <summary>
/// 过场景保留的游戏状态
/// </summary>
public class GameInitialData : PersistentSingleton<GameInitialData>
{
    public bool isGamePause;
}
