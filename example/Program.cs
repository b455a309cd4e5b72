// The example: starts the game in scene 0, or in the scene given as the argument, and runs the
// commands typed on standard input until they end or the game quits.
using System;

var host = new Host(Console.Out);
host.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while ((line = Console.ReadLine()) != null && host.Run(line)) { }
