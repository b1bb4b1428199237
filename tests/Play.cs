using System;
using System.IO;
using Xunit;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example host as a player would; every test goes through it.
/// </summary>
public static class Play
{
    /// <summary>
    /// Loads the scene (none: stays in the current one), runs the host's commands and returns what
    /// was printed.
    /// </summary>
    public static string Run(string scene, params string[] commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            if (scene != null)
            {
                Host.Load(scene);
            }
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
