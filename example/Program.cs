using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the game on the stand-in engine and reads one command a line; see the README for them.
/// Coins and unlocked levels are kept in playerprefs.json in the working folder.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        PlayerPrefs.UseFile("playerprefs.json");
        Game.Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Game.Run(line);
            PlayerPrefs.Save();
        }
        PlayerPrefs.Save();
    }
}
