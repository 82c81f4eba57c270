// The start: does the host's part. It loads the main menu and plays the player's commands from
// standard input, one a line, printing the screen after each: key K, hold K, release K (K is a key:
// Q, F, R, E, A, Space, Escape), point NAME, click NAME (a GUI image or a world object), wait N (frames,
// 60 a second).
using System;
using UnityEngine;

Scenes.Register();
Engine.Load(0);
Engine.Frame();
Console.Write(Engine.Show());
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
	var words = line.Trim().Split(' ', 2);
	string name = words.Length > 1 ? words[1] : "";
	bool found = true;
	switch (words[0])
	{
		case "key" when Enum.TryParse(name, out KeyCode key):
			Engine.Key(key);
			break;
		case "hold" when Enum.TryParse(name, out KeyCode key):
			Engine.Hold(key);
			break;
		case "release" when Enum.TryParse(name, out KeyCode key):
			Engine.Release(key);
			break;
		case "point":
			found = Engine.Point(name);
			break;
		case "click":
			found = Engine.Click(name);
			break;
		case "wait" when int.TryParse(name, out int frames):
			Engine.Wait(frames);
			break;
		case "":
			continue;
		default:
			Console.WriteLine("not a command: " + line);
			continue;
	}
	if (!found)
		Console.WriteLine(name + " is not on the screen");
	Console.Write(Engine.Show());
	// The next scene's first frame.
	if (Engine.loading)
	{
		Engine.Frame();
		Console.Write(Engine.Show());
	}
}
