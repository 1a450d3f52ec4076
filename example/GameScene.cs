/// <summary>The sea.</summary>
public static class SeaScene
{
    public static void Build()
    {
    }
}
