using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 出海前的场景：一开始就扬帆，过一段时间进入海上场景
/// </summary>
public class GameScene_HomeCentreManager : MonoSingleton<GameScene_HomeCentreManager>
{
    public bool isSail;
    [SerializeField] private float sailTime = 4;

    void Start()
    {
        isSail = true;
        // Invoked by method name as a string, so renaming LoadGameScene stops the scene change
        // without a compile error.
        Invoke("LoadGameScene", sailTime);
    }

    private void LoadGameScene()
    {
        SceneManager.LoadScene("GameScene");
    }
}
