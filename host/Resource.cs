/*
 * Prints one string from a named resource table, and supplies the shared Usage helper that prints
 * a command's usage line and returns 2.
 */
using System;
using Autodesk.Gis.Resource;

namespace Host
{
    public static partial class Program
    {
        /// <summary>resource-string TABLE KEY: prints what the string tables answer.</summary>
        static int ResourceString(string[] args)
        {
            if (args.Length != 2)
                return Usage("resource-string");
            // Enum.Parse is case-sensitive here and throws on an unknown table name, which Main
            // turns into exit code 1.
            var table = (ResourceFile)System.Enum.Parse(typeof(ResourceFile), args[0]);
            Console.WriteLine(OurResources.GetString(table, args[1]) ?? "(null)");
            return 0;
        }

        static int Usage(string name)
        {
            Console.Error.WriteLine("Usage: " + name + " " + Commands[name].Usage);
            return 2;
        }
    }
}
