// Starts the game as Unity's player would: the level-data server, scene 0, then one command a line
// from the file named as the first argument, or from standard input, until the input ends or the
// game quits. The commands are in Host.cs and the README.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DOWNLOADS_ORIGIN")))
            Environment.SetEnvironmentVariable("DOWNLOADS_ORIGIN", LevelDataServer.Start(Scenes.DataFolder()));
        Engine.Start();
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null) Host.Exec(line);
    }
}
