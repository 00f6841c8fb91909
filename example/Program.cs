// The start: does the engine's part. Loads Main_Menu and plays the commands read from standard
// input, one a line (see README). The saved PlayerPrefs live in the file named by the first
// argument, player.prefs by default.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Commands.Launch(args.Length > 0 ? args[0] : "player.prefs");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Commands.Run(line);
        }
    }
}
