using System;
using UnityEngine;

/// <summary>
/// The start: loads the scene and runs typed commands until quit or the end of input, which quits
/// as well (the game saves).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Host host = new Host(Console.Out);
        string line;
        while (!EngineLoop.Quitting && (line = Console.ReadLine()) != null)
            host.Execute(line);
        if (!EngineLoop.Quitting)
            Application.Quit();
    }
}
