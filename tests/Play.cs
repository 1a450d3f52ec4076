using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A new run of the game, played with the program's own commands; no script may throw.</summary>
public abstract class Play : IDisposable
{
    protected Play(int screenWidth = 1920, int screenHeight = 1080)
    {
        Game.Start(null, screenWidth, screenHeight);
        UnityEngine.Random.InitState(1);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Game.Do(line);
    }

    /// <summary>The last made active object of that name.</summary>
    protected static GameObject Active(string name)
    {
        return Host.Objects.LastOrDefault(obj => obj.name == name && obj.activeInHierarchy);
    }

    /// <summary>Every object of that name, active or not.</summary>
    protected static GameObject[] All(string name) { return Host.Objects.Where(obj => obj.name == name).ToArray(); }

    protected static T Get<T>(string name) { return Active(name).GetComponent<T>(); }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public void Dispose() { Assert.Equal(0, Host.Errors); }
}
