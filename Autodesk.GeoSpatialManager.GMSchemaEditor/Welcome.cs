using System.Windows.Forms;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// The panel shown when no item panel is given: a short text on how to use the window.
    /// </summary>
    public class Welcome : BaseControl
    {
        public Welcome(SchemaEditorForm mainForm)
            : base(mainForm, null, null, null, null)
        {
            Label text = new Label();
            text.Dock = DockStyle.Fill;
            text.Text = LocalizedStrings.GetString("Welcome.Text");
            Controls.Add(text);
        }
    }
}
