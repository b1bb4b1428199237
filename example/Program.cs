using System;

/// <summary>
/// The start: plays the game from the menu, one typed command a line, until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Run(Console.In);
    }
}
