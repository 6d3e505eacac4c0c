/*
 * Builds a small dialog in code: a read-only, unwrapped, multi-line text box that scrolls both
 * ways and fills the form above a single OK button. Its text is exposed through Log.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.BulkCopyManager
{
    /// <summary>
    /// Shows the bulk copy log in a read-only text box.
    /// </summary>
    public class LogFileWindow : Form
    {
        private TextBox logText;
        private Button okButton;

        public LogFileWindow()
        {
            this.logText = new TextBox();
            this.okButton = new Button();
            this.SuspendLayout();

            this.logText.Multiline = true;
            this.logText.ReadOnly = true;
            this.logText.ScrollBars = ScrollBars.Both;
            this.logText.WordWrap = false;
            this.logText.Dock = DockStyle.Fill;

            this.okButton.Text = LocalizedStrings.GetString("LogFileWindow.OK");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Dock = DockStyle.Bottom;

            this.Text = LocalizedStrings.GetString("LogFileWindow.Title");
            this.ClientSize = new Size(480, 320);
            this.AcceptButton = this.okButton;
            // Enter and Esc both press OK, whose DialogResult closes the dialog when it is shown
            // modally.
            this.CancelButton = this.okButton;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // The text box is added first. Docking lays out the later-added button first, so the
            // button takes its bottom strip and the text box fills the rest.
            this.Controls.Add(this.logText);
            this.Controls.Add(this.okButton);
            this.ResumeLayout(false);
        }

        public string Log
        {
            get { return this.logText.Text; }
            set { this.logText.Text = value; }
        }
    }
}
