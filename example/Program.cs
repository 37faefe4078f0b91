using System;

/// <summary>
/// Starts the demo: builds the scene, prints the screen, then plays one command a line from standard
/// input until it ends or says quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var game = new Game();
        Console.Write(game.Show());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Console.Write(game.Run(line));
        }
    }
}
