// The engine's part: builds the match scene, then reads one command a line from standard input.
using System;

MatchScene.Build();
Console.WriteLine("Scene loaded. Commands: press P a|b|x|y|start, stick P VERT HORIZ, wait SECONDS, click NAME, show");
string line;
while ((line = Console.ReadLine()) != null)
{
    MatchScene.Run(line);
}
