/// <summary>
/// 排行榜的一行：名字和用时
/// </summary>
public class RankData
{
    public string name;
    public float gameTime;

    public RankData(string name, float gameTime)
    {
        this.name = name;
        this.gameTime = gameTime;
    }
}
