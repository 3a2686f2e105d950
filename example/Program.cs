using System;
using UnityEngine;

// Builds the three scenes, loads the splash and runs the typed commands; the end of input quits.
Host.Start ();
for (string line; !PlayerLoop.quit && (line = Console.ReadLine ()) != null;)
{
	string output = Host.Run (line);
	if (output.Length > 0)
		Console.WriteLine (output);
}
if (!PlayerLoop.quit)
	Application.Quit ();
