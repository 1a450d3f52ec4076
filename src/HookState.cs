/// <summary>
/// 鱼钩的状态；Rock是鱼叉待命的状态
/// </summary>
public enum HookState
{
    None,
    Attack,
    Recover,
    WaitCollectFish,
    Rock,
}
