using System;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Host
{
    public static partial class Program
    {
        /// <summary>
        /// Opens the feature sources NAME=PROVIDER:CONNECTION in the drawing's workspace (the GWS stand-in),
        /// then runs the data grid's command as the host does and keeps its palette up until it is closed.
        /// </summary>
        static unsafe int DataGrid(string[] args)
        {
            return RunDataGridCommand(args, "DATAGRID");
        }

        /// <summary>Same sources; runs the joins dialog command and prints the workspace's joins afterwards.</summary>
        static unsafe int DataGridJoins(string[] args)
        {
            int rc = RunDataGridCommand(args, "DATAGRIDJOINS");
            foreach (Gws.Join j in Gws.Workspace.From(IGWS.Current).Joins)
                Console.WriteLine("Join " + j.FeatureSource + "." + j.Alias + ": " + string.Join(", ", j.Properties));
            return rc;
        }

        static unsafe int RunDataGridCommand(string[] args, string command)
        {
            if (args.Length == 0)
                return Usage("data-grid");
            IGWS* gws = Gws.Workspace.Create(HostApplicationServices.WorkingDatabase);
            IGWS.Current = gws;
            Gws.Workspace ws = Gws.Workspace.From(gws);
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('='), colon = arg.IndexOf(':', eq + 1);
                if (eq <= 0 || colon < 0)
                    return Usage("data-grid");
                Gws.FeatureSource fs = ws.Connect(arg.Substring(0, eq), arg.Substring(eq + 1, colon - eq - 1), arg.Substring(colon + 1));
                Console.WriteLine("Connected " + fs.Name + ": " + string.Join(", ", fs.Classes.Select(c => c.Name + " (" + fs.Features[c].Count + ")")));
            }
            // The host finds the plug-in's commands through its CommandClass attribute.
            Assembly part = typeof(Autodesk.Gis.Map.DataGrid.UI.DataGridConnectionExt).Assembly;
            foreach (CommandClassAttribute cc in part.GetCustomAttributes(typeof(CommandClassAttribute), false))
                foreach (MethodInfo m in cc.Type.GetMethods())
                    foreach (CommandMethodAttribute cm in m.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                        if (cm.GlobalName == command)
                            m.Invoke(Activator.CreateInstance(cc.Type), null);
            while (System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Any(f => f.Visible))
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            ws.Close();
            return 0;
        }
    }
}
