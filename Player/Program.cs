// The host program's entry: boots the game and reads typed commands from standard input.
// Commands: wait SECONDS | click PATH | drag X0 Y0 X1 Y1 | screen | quit
// Saves go to --saves DIR, else $GAME_SAVES, else ./saves.
using System;
using System.Globalization;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string saves = Environment.GetEnvironmentVariable("GAME_SAVES") ?? "saves";
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--saves") saves = args[i + 1];
            Host.Boot(saves);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                string arg = w.Length > 1 ? w[1].Trim() : "";
                Console.WriteLine("> " + line.Trim());
                switch (w[0])
                {
                    case "wait":
                        Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "click":
                        if (!Host.Click(arg)) Console.WriteLine("no active object " + arg);
                        break;
                    case "drag":
                        float[] p = Array.ConvertAll(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.Parse(s, CultureInfo.InvariantCulture));
                        Host.Drag(p[0], p[1], p[2], p[3]);
                        break;
                    case "screen":
                        Console.Write(Host.Screen());
                        break;
                    case "quit":
                        Host.Quit();
                        return 0;
                    default:
                        Console.WriteLine("commands: wait SECONDS | click PATH | drag X0 Y0 X1 Y1 | screen | quit");
                        break;
                }
            }
            Host.Quit();
            return 0;
        }
    }
}
