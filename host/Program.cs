/*
 * Dispatches one command name from the first argument to its handler, which receives the remaining
 * arguments and returns the process exit code. The handlers are defined across the other Program
 * partial files. A missing or unknown name prints every command with its usage text and returns 1.
 * An exception from a handler is printed with the command name and also gives 1. Handlers return 2
 * for bad arguments through Usage, which reads its text from this same table.
 */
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
        /// <summary>
        /// Sorted by name so the command listing prints in order. The keys must match the names
        /// that handlers pass to Usage, or Usage's lookup throws.
        /// </summary>
        static readonly SortedDictionary<string, (string Usage, Func<string[], int> Run)> Commands =
            new SortedDictionary<string, (string, Func<string[], int>)>
        {
            ["configure-data-source"] = ("FILE", ConfigureDataSource),
            ["resource-string"] = ("TABLE KEY", ResourceString),
            ["layer-definition"] = ("FILE", LayerDefinition),
            ["style-preview"] = ("FILE OUT.png [WIDTH HEIGHT]", StylePreview),
            ["style-editor"] = ("FILE [--close-after SECONDS]", StyleEditor),
            ["schema-editor"] = ("FILE", SchemaEditor),
            ["schema-editor-store"] = ("PROVIDER CONNECTION [ELEMENT]", SchemaEditorStore),
            ["schema-reverse-engineer"] = ("PROVIDER CONNECTION", SchemaReverseEngineer),
            ["create-file"] = ("sdf|shp [CSCODE]", CreateFile),
            ["create-datastore"] = ("oracle|mysql|sqlserver SERVICE-CONNECTION [CSCODE]", CreateDataStore),
            ["bulk-copy"] = ("NAME=PROVIDER:CONNECTION NAME=PROVIDER:CONNECTION ...", BulkCopy),
            ["data-grid"] = ("NAME=PROVIDER:CONNECTION ...", DataGrid),
            ["data-grid-joins"] = ("NAME=PROVIDER:CONNECTION ...", DataGridJoins),
            ["data-connect"] = ("PROVIDER CONNECTION [MAPCS]", DataConnect),
            ["shp-to-sdf"] = ("IN.shp OUT.sdf [COORDSYS]", ShpToSdf),
            ["shp-to-sdf-generalized"] = ("IN.shp OUT.sdf PERCENT [--polygons] [COORDSYS]", ShpToGeneralizedSdf),
            ["generalize-sdf"] = ("IN.sdf OUT.sdf PERCENT [--polygons]", GeneralizeSdf),
        };

        /// <summary>
        /// The handlers open Windows Forms dialogs and forms on this thread, which Windows Forms
        /// expects to be a single-threaded apartment.
        /// </summary>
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
            try
            {
                // Example: "resource-string T K" runs ResourceString with ["T", "K"].
                return command.Run(args.Skip(1).ToArray());
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(args[0] + ": " + e.Message);
                return 1;
            }
        }
    }
}
