using System;

namespace Example
{
    /// <summary>Plays the game: one command a line from standard input, until its end or until the game quits.</summary>
    public static class Program
    {
        public static void Main()
        {
            Game game = new Game();
            Console.WriteLine("commands: " + Game.Commands);
            string line;
            while (!game.quit && (line = Console.ReadLine()) != null) Console.Write(game.Run(line));
        }
    }
}
