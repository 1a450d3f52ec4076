using System;

/// <summary>
/// Starts the game and plays it from one command a line on standard input; the optional two
/// arguments are the screen's width and height.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 2) Game.Start("playerprefs.json", int.Parse(args[0]), int.Parse(args[1]));
        else Game.Start("playerprefs.json");
        string line;
        while ((line = Console.ReadLine()) != null) Game.Do(line);
    }
}
