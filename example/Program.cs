using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace ParkingExample
{
    /// <summary>
    /// Starts the game at its Start scene and runs frames in real time, one typed command a frame,
    /// until `quit`, the end of the input or Application.Quit.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ParkingGame", "playerprefs.txt");
            var host = new Host(prefs);
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            host.Start();
            while (!host.ended && !lines.IsCompleted)
            {
                if (lines.TryTake(out string command))
                {
                    string output = host.Execute(command);
                    if (output.Length > 0)
                        Console.WriteLine(output);
                }
                host.Frame();
                Thread.Sleep(10);
            }
        }
    }
}
