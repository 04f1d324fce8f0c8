// The start: the game's scripts on the engine stand-in, driven by commands typed one a line on
// standard input until quit, the game's own Quit or the end of input.
using System;

Game game = new Game();
string line;
while (!game.Quit && (line = Console.ReadLine()) != null)
{
	game.Run(line);
}
