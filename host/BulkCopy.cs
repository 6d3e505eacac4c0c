using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Gis.Fdo.ClientServices;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Map.BulkCopyManager;

namespace Host
{
    public static partial class Program
    {
        /// <summary>The host's help file, handed to the bulk copy dialog for its Help button.</summary>
        public static string BulkCopyHelpPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "map.chm"); }
        }

        /// <summary>Opens "NAME=PROVIDER:CONNECTION" as a connection the way the host's data connect does.</summary>
        public static IConnection OpenBulkCopyConnection(string arg, out string name)
        {
            int eq = arg.IndexOf('=');
            int colon = eq < 0 ? -1 : arg.IndexOf(':', eq + 1);
            if (eq <= 0 || colon < 0)
                throw new ArgumentException("Expected NAME=PROVIDER:CONNECTION, got " + arg);
            name = arg.Substring(0, eq);
            IConnection connection = FeatureAccessManager.GetConnectionManager().CreateConnection(arg.Substring(eq + 1, colon - eq - 1));
            connection.ConnectionString = arg.Substring(colon + 1);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// bulk-copy NAME=PROVIDER:CONNECTION ...: opens the connections, hands them to the bulk copy
        /// dialog with the help path, and shows it modally.
        /// </summary>
        static int BulkCopy(string[] args)
        {
            if (args.Length < 2)
                return Usage("bulk-copy");
            var names = new List<string>();
            var connections = new List<IConnection>();
            foreach (string arg in args)
            {
                string name;
                connections.Add(OpenBulkCopyConnection(arg, out name));
                names.Add(name);
            }
            using (var form = new BulkCopyForm())
            {
                form.IntializeConnection(names, connections);
                form.GetHelpPath += () => BulkCopyHelpPath;
                form.ShowDialog();
            }
            foreach (IConnection connection in connections)
                connection.Close();
            return 0;
        }
    }
}
