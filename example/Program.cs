// The start: plays the engine's part for the game's scripts. Reads one typed line at a time from
// standard input (see README.md) and prints what changed.
using System;
using UnityEngine;

// The system language, as a phone gives it.
if (Environment.GetEnvironmentVariable("LANG")?.StartsWith("ru") == true)
    Application.systemLanguage = SystemLanguage.Russian;
Console.WriteLine("Save folder: " + Application.persistentDataPath);
Game.Start();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    Console.Write(Game.Run(line));
Game.Run("quit");
