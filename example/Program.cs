/*
 * Starts the headless run: engine logs go to the console, the scene is built and run to idle, and
 * ready is printed. Each input line is then executed and its output printed, or a question mark
 * with the error message.
 */
using System;
using UnityEngine;

/// <summary>The start: builds the scene, then runs the commands typed on standard input, one a line.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Engine.LogSink = message => Console.WriteLine("log: " + message);
        Scene.Build();
        Engine.RunUntilIdle(Host.Frame);
        Console.WriteLine("ready");
        // Stops at the end of input or on a line that reads quit once trimmed; an error in one
        // command does not end the session.
        for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
        {
            try
            {
                string output = Host.Execute(line);
                if (output.Length > 0)
                {
                    Console.WriteLine(output);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }
}
