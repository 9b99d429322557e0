using System;
using UnityEngine;

// The host example: plays Unity's part for the game. Commands come one a line on standard input;
// PlayerPrefs are kept in playerprefs.txt between runs.
var host = new Host("playerprefs.txt");
string line;
while ((line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	string output = host.Run(line);
	if (output != "") Console.WriteLine(output);
	foreach (string url in Engine.OpenedURLs) Console.WriteLine("opened " + url);
	Engine.OpenedURLs.Clear();
	PlayerPrefs.Save();
	if (Engine.QuitRequested) Console.WriteLine("the game quit");
	if (line.Trim() == "quit" || Engine.QuitRequested) break;
}
PlayerPrefs.Save();
