using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Unity's part: loads the Garage, then runs the player's commands from standard input, one a line,
/// printing the screen after each. RACING_DATA sets where the saved values are kept.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Application.persistentDataPath = Environment.GetEnvironmentVariable("RACING_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".racing");
        var driver = new Driver();
        Console.Write(driver.Screen());
        string line;
        while (!driver.Quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("$ " + line);
            try
            {
                Console.Write(driver.Do(line));
            }
            catch (FormatException)
            {
                Console.WriteLine("not a number in \"" + line + "\"");
            }
        }
    }
}
