using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Drop-down of the property grid: a checked list of strings from which the user picks some.
    /// </summary>
    public class StringsPickerEditorControl : UserControl
    {
        private CheckedListBox list = new CheckedListBox();

        public StringsPickerEditorControl()
        {
            list.Dock = DockStyle.Fill;
            list.CheckOnClick = true;
            list.BorderStyle = BorderStyle.None;
            Controls.Add(list);
            Height = 120;
        }

        /// <summary>
        /// Shows all strings, with those in selected checked.
        /// </summary>
        public void SetContent(List<string> all, List<string> selected)
        {
            list.Items.Clear();
            foreach (string s in all)
            {
                list.Items.Add(s, selected != null && selected.Contains(s));
            }
        }

        /// <summary>
        /// The checked strings, in list order.
        /// </summary>
        public List<string> SelectedStrings
        {
            get
            {
                List<string> result = new List<string>();
                foreach (object item in list.CheckedItems)
                {
                    result.Add((string)item);
                }
                return result;
            }
        }
    }
}
