using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.Gis.FDO.UI;

namespace Host
{
    public static partial class Program
    {
        /// <summary>The provider the host's example panel is registered for (it has no built-in tab).</summary>
        public const string ExamplePanelProvider = "OSGeo.SHP.3.0";

        /// <summary>configure-data-source FILE: opens the configure-data-source dialog on FILE, as the host does.</summary>
        static int ConfigureDataSource(string[] args)
        {
            if (args.Length != 1)
                return Usage("configure-data-source");
            FDOConfigureDataSourceDialog dialog = FDOConfigureDataSourceDialog.Instance;
            dialog.RegisterProviderPanel(ExamplePanelProvider, new ExampleProviderPanel());
            DialogResult result = dialog.ShowDialog(Path.GetFullPath(args[0]), null);
            dialog.UnRegisterProviderControl(ExamplePanelProvider);
            Console.WriteLine(result);
            return result == DialogResult.OK ? 0 : 1;
        }
    }

    /// <summary>
    /// A provider panel as a plug-in would register one: a box per connection property of the active
    /// provider, read when shown and written back when hidden, through the dialog's panel API.
    /// </summary>
    public class ExampleProviderPanel : Panel, IProviderPanel
    {
        private readonly Label m_header = new Label { Dock = DockStyle.Top, Height = 28 };
        private readonly TableLayoutPanel m_table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };

        public ExampleProviderPanel()
        {
            Controls.Add(m_table);
            Controls.Add(m_header);
        }

        public void Activated()
        {
            FDOConfigureDataSourceDialog dialog = FDOConfigureDataSourceDialog.Instance;
            m_header.Text = "Example panel for " + dialog.get_ActiveProviderName();
            m_table.Controls.Clear();
            foreach (string name in dialog.get_PropertyNames())
            {
                m_table.Controls.Add(new Label { Text = name, AutoSize = true });
                m_table.Controls.Add(new TextBox { Name = name, Text = dialog.GetProperty(name), Width = 220 });
            }
        }

        public void Deactivated()
        {
            foreach (Control c in m_table.Controls)
                if (c is TextBox)
                    FDOConfigureDataSourceDialog.Instance.SetProperty(c.Name, c.Text);
        }

        public string HelpFile { get { return null; } }

        public string HelpKeyword { get { return null; } }
    }
}
