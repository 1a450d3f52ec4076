using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A new run of the game, played with the program's own commands; no script may throw.</summary>
public abstract class Play : IDisposable
{
    protected Play() : this(1920, 1080) { }

    protected Play(int screenWidth, int screenHeight) { Game.Start(null, screenWidth, screenHeight); }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Game.Do(line);
    }

    /// <summary>The last made active object of that name.</summary>
    protected static GameObject Active(string name)
    {
        return Host.Objects.LastOrDefault(obj => obj.name == name && obj.activeInHierarchy);
    }

    protected static T Get<T>(string name) { return Active(name).GetComponent<T>(); }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public void Dispose() { Assert.Equal(0, Host.Errors); }
}
