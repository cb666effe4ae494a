using System;
using System.Linq;
using UnityEngine;

// Plays Unity's part: builds the menu, then for each typed line clicks a button ("start", "quit")
// or presses its characters as keys in one frame, runs one second of game time and prints what a
// player would see. End of input quits like the quit button.
Scenes.Start();
Console.WriteLine(Scenes.Describe());
string line;
while (Host.running && (line = Console.ReadLine()) != null)
{
    string[] keys = new string[0];
    if (line == "start") { Scenes.startOptions.StartButtonClicked(); }
    else if (line == "quit") { Scenes.quitButton.Quit(); }
    else { keys = line.Where(c => !char.IsWhiteSpace(c)).Select(c => c.ToString()).ToArray(); }
    Host.Run(1, keys);
    if (Host.running) { Console.WriteLine(Scenes.Describe()); }
}
Host.Stop();
