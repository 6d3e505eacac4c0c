using System.Collections;
using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Lets the user pick one of the Oracle coordinate system names; CSIndex is the index of the
    /// chosen name in the list handed in.
    /// </summary>
    public class OracleCSPicker : Form
    {
        private ListBox listNames = new ListBox();

        public OracleCSPicker(ArrayList csNames)
        {
            Text = LocalizedStrings.GetString("OracleCSPicker.Title");
            listNames.Name = "listNames";
            listNames.Dock = DockStyle.Fill;
            foreach (object name in csNames)
            {
                listNames.Items.Add(name);
            }
            if (listNames.Items.Count > 0)
            {
                listNames.SelectedIndex = 0;
            }
            listNames.DoubleClick += delegate { if (listNames.SelectedIndex >= 0) { DialogResult = DialogResult.OK; } };

            StringListEditorForm.AddOkCancel(this, listNames);
        }

        public int CSIndex
        {
            get { return listNames.SelectedIndex; }
        }
    }
}
