using System;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. Builds the game scene's objects, runs frames until Game.Start has put the game
/// in the garage, and prints each state change and what Debug.Log prints.
/// </summary>
public static class Program
{
    public static int Main()
    {
        GameEventManager.Instance.StateChanged += state => Console.WriteLine("Game state: " + state);
        GameScene.Build();
        for (int frame = 0; frame < 300 && Game.Instance.State != Game.GameState.Hangar; frame++)
        {
            EngineHost.Frame(1f / 30f);
        }
        EngineHost.Frames(10, 1f / 30f);
        return Game.Instance.State == Game.GameState.Hangar ? 0 : 1;
    }
}
