/// <summary>
/// 标题界面开始游戏时异步加载出海前的场景
/// </summary>
public class GameSceneMananger : PersistentSingleton<GameSceneMananger>
{
    public void PreloadScene()
    {
        // No callback is passed.
        ScenesMgr.GetInstance().LoadSceneAsyn("GameScene_HomeCentre", null);
    }
}
