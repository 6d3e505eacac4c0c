using System;
using System.Collections.Generic;
using System.Linq;

namespace Host
{
    /// <summary>
    /// Does the CAD host's part: runs one typed command, with its arguments, the way the host
    /// runs the commands of the plug-in assemblies.
    /// </summary>
    public static partial class Program
    {
        static readonly SortedDictionary<string, (string Usage, Func<string[], int> Run)> Commands =
            new SortedDictionary<string, (string, Func<string[], int>)>
        {
            ["resource-string"] = ("TABLE KEY", ResourceString),
        };

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !Commands.TryGetValue(args[0], out var command))
            {
                Console.Error.WriteLine(args.Length == 0 ? "No command given." : "Unknown command: " + args[0]);
                Console.Error.WriteLine("Commands:");
                foreach (var c in Commands)
                    Console.Error.WriteLine("  " + c.Key + " " + c.Value.Usage);
                return 1;
            }
            return command.Run(args.Skip(1).ToArray());
        }
    }
}
