// Starts the game as the engine would and reads one command a line until the input ends or the
// game quits: dotnet run --project example [mobile|browser] [WIDTHxHEIGHT]
using System;

Player player = new Player(args);
string line;
while (!player.quit && (line = Console.ReadLine()) != null)
{
    Console.Write(player.Do(line));
}
