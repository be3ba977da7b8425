using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start, in place of Unity's player: builds the scene, runs one frame so every Start
    /// runs, then answers commands read from standard input, one a line, until its end
    /// (see Commands for what it accepts).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            try
            {
                Scene.Build();
                Engine.Step();
            }
            catch (Exception e)
            {
                // Answered like a command's error; the commands that follow still get theirs.
                Print("error: the scene: " + e.GetType().Name + ": " + e.Message);
            }
            Print(Commands.TakeExceptions());

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                Print(Commands.Run(line));
            }
        }

        private static void Print(string answer)
        {
            if (answer == null) return;
            Console.Out.WriteLine(answer);
            Console.Out.Flush();
        }
    }
}
