// Starts the game at its menu scene and runs one command a line from standard input until it ends.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Host.Reset();
            Host.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
                Host.Run(line);
        }
    }
}
