using System;

/// <summary>
/// The start: does the host's part for the game's scripts, reading one command a line until the input
/// ends or "quit".
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Host.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
    }
}
