// Starts the game and reads one command a line: look NAME, trigger, tilt, wait SECONDS.
using System;
using System.Globalization;
using UnityEngine;

// The scene is built and shown once before any input is read.
Game.Build();
Console.Write(Game.Seen());
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    // Splitting into at most two parts keeps the rest of the line as one name, so "look Main
    // Camera" finds the object named "Main Camera".
    string[] words = line.Trim().Split(' ', 2);
    if (words[0] == "trigger") Game.Trigger();
    else if (words[0] == "tilt") Game.Tilt();
    else if (words[0] == "look" && words.Length == 2)
    {
        if (!Game.Look(words[1].Trim())) Console.WriteLine("nothing named " + words[1] + " in sight");
    }
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Game.Wait(seconds);
    else
    {
        // Bad or unknown input prints the help, and continue skips reprinting the view.
        Console.WriteLine("commands: look NAME, trigger, tilt, wait SECONDS");
        continue;
    }
    Console.Write(Game.Seen());
}
