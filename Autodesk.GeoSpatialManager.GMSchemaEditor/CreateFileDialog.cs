/*
 * Modal form that collects an output file path and a coordinate system for a new file. OK is
 * enabled once both text boxes have raised TextChanged. Clicking OK validates the coordinate
 * system through CoordSysHelper and keeps the form open when it is not supported.
 * Coordinate-system selection and the help keyword come from the handlers attached to
 * SelectCoordSystemClick and GetHelpPath. File and CoordSys are read after the form closes with
 * OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	public class CreateFileDialog : System.Windows.Forms.Form
	{
		public delegate string SelectCoordSystemClickHandler();
		/// <summary>
		/// When several handlers are attached, the coordinate-system text comes from the last one
		/// invoked, as with any multicast delegate.
		/// </summary>
		private SelectCoordSystemClickHandler selectCoordSystemClickHandler;

        /// <summary>
        /// Set once by the TextChanged handlers and never cleared, so they record that a box has
        /// changed at least once.
        /// </summary>
        private bool csChanged;
        private bool filenameChanged;

        public delegate string GetHelp();
        private GetHelp getHelpPathHandler;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox fileText;
        private System.Windows.Forms.Button fileButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.SaveFileDialog chooseFileDialog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox coordsysText;
        private System.Windows.Forms.Button coordsysButton;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button helpButton;

		/// <summary>
		/// The Synchronized accessors lock on this instance while adding or removing a handler.
		/// </summary>
		public event SelectCoordSystemClickHandler SelectCoordSystemClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{selectCoordSystemClickHandler += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{selectCoordSystemClickHandler -= value;}
		}

        public event GetHelp GetHelpPath
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getHelpPathHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getHelpPathHandler -= value; }
        }

        public CreateFileDialog()
		{
			InitializeComponent();

            csChanged = false;
            filenameChanged = false;

            okButton.Enabled = false;
		}


        private void button1_Click(object sender, System.EventArgs e)
        {
			if(DialogResult.OK == chooseFileDialog.ShowDialog(this))
            {
                fileText.Text = chooseFileDialog.FileName;
            }
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
			// With no handler attached, the click does nothing. Setting the text raises
			// TextChanged when the value differs, which counts toward enabling OK.
			if(selectCoordSystemClickHandler != null)
				coordsysText.Text = selectCoordSystemClickHandler();
        }

        private void CheckOkButton()
        {
            // Only enables OK and never disables it, so entering a path and then clearing it still
            // leaves OK enabled.
            if(filenameChanged && csChanged)
            {
                okButton.Enabled = true;
            }
        }

        private void fileText_TextChanged(object sender, System.EventArgs e)
        {
            filenameChanged = true;
            CheckOkButton();
        }

        private void coordsysText_TextChanged(object sender, System.EventArgs e)
        {
            csChanged = true;
            CheckOkButton();
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            if (CoordSysHelper.CheckForSupportedWktBasedCoordsys(this.coordsysText.Text, true))
            {
                // Reached only when the coordinate system is supported; otherwise the helper has
                // shown its message and the form stays open with no result set.
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        public string File
        {
            get
            {
                return fileText.Text.Trim();
            }
        }

        public string CoordSys
        {
            get
            {
                string wkt = this.coordsysText.Text.Trim();
                // Text that looks like WKT is returned as typed, minus surrounding whitespace.
                // Anything else is treated as a code name and converted, giving null when the
                // conversion fails.
                if (!CoordSysHelper.IsPossiblyWkt(wkt))
                {
                    return CoordSysHelper.ConvertCSToWkt(this.coordsysText.Text);
                }
                return wkt;
            }
        }

        /// <summary>
        /// Replaces the title and save-dialog settings, including the *.sdf default extension set
        /// in InitializeComponent, with localized strings. Call it before the form is shown.
        /// </summary>
        public void SwitchToShape()
        {
            this.Text = LocalizedStrings.GetString("CreateFile.Text");
            this.chooseFileDialog.DefaultExt = LocalizedStrings.GetString("CreateFile.DefaultExt");
            this.chooseFileDialog.Filter = LocalizedStrings.GetString("CreateFile.Filter");
            this.chooseFileDialog.Title = LocalizedStrings.GetString("CreateFile.Title");
        }

        private void helpButton_Click(object sender, System.EventArgs e)
        {
            string helpKeyword = "";
            if (getHelpPathHandler != null)
            {
                // Without a handler the keyword stays empty; the help topic passed alongside it is
                // fixed.
                helpKeyword = getHelpPathHandler();
            }
			Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp( helpKeyword, "create_sdf_file_dialog_box" );
        }

        private void CreateFileDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // F1 and the help button lead to the same topic.
            this.helpButton_Click(sender, hlpevent);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        { 
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateFileDialog)); 
            this.label1 = new System.Windows.Forms.Label(); 
            this.fileText = new System.Windows.Forms.TextBox(); 
            this.fileButton = new System.Windows.Forms.Button(); 
            this.okButton = new System.Windows.Forms.Button(); 
            this.cancelButton = new System.Windows.Forms.Button(); 
            this.chooseFileDialog = new System.Windows.Forms.SaveFileDialog(); 
            this.panel1 = new System.Windows.Forms.Panel(); 
            this.panel2 = new System.Windows.Forms.Panel(); 
            this.label2 = new System.Windows.Forms.Label(); 
            this.panel3 = new System.Windows.Forms.Panel(); 
            this.coordsysText = new System.Windows.Forms.TextBox(); 
            this.panel4 = new System.Windows.Forms.Panel(); 
            this.coordsysButton = new System.Windows.Forms.Button(); 
            this.panel5 = new System.Windows.Forms.Panel(); 
            this.panel6 = new System.Windows.Forms.Panel(); 
            this.helpButton = new System.Windows.Forms.Button(); 
            this.panel1.SuspendLayout(); 
            this.panel3.SuspendLayout(); 
            this.panel5.SuspendLayout(); 
            this.panel6.SuspendLayout(); 
            this.SuspendLayout(); 
            //  
            // label1 
            //  
            resources.ApplyResources(this.label1, "label1"); 
            this.label1.Name = "label1"; 
            //  
            // fileText 
            //  
            resources.ApplyResources(this.fileText, "fileText"); 
            this.fileText.Name = "fileText"; 
            this.fileText.TextChanged += new System.EventHandler(this.fileText_TextChanged); 
            //  
            // fileButton 
            //  
            resources.ApplyResources(this.fileButton, "fileButton"); 
            this.fileButton.Name = "fileButton"; 
            this.fileButton.UseVisualStyleBackColor = true;  
            this.fileButton.Click += new System.EventHandler(this.button1_Click); 
            //  
            // okButton 
            //  
            resources.ApplyResources(this.okButton, "okButton"); 
            this.okButton.Name = "okButton"; 
            this.okButton.UseVisualStyleBackColor = true;  
            this.okButton.Click += new System.EventHandler(this.okButton_Click); 
            //  
            // cancelButton 
            //  
            resources.ApplyResources(this.cancelButton, "cancelButton"); 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel; 
            this.cancelButton.Name = "cancelButton"; 
            this.cancelButton.UseVisualStyleBackColor = true;  
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click); 
            //  
            // chooseFileDialog 
            //  
            this.chooseFileDialog.DefaultExt = "*.sdf"; 
            resources.ApplyResources(this.chooseFileDialog, "chooseFileDialog"); 
            //  
            // panel1 
            //  
            this.panel1.Controls.Add(this.fileText); 
            this.panel1.Controls.Add(this.panel2); 
            this.panel1.Controls.Add(this.fileButton); 
            resources.ApplyResources(this.panel1, "panel1"); 
            this.panel1.Name = "panel1"; 
            //  
            // panel2 
            //  
            resources.ApplyResources(this.panel2, "panel2"); 
            this.panel2.Name = "panel2"; 
            //  
            // label2 
            //  
            resources.ApplyResources(this.label2, "label2"); 
            this.label2.Name = "label2"; 
            //  
            // panel3 
            //  
            this.panel3.Controls.Add(this.coordsysText); 
            this.panel3.Controls.Add(this.panel4); 
            this.panel3.Controls.Add(this.coordsysButton); 
            resources.ApplyResources(this.panel3, "panel3"); 
            this.panel3.Name = "panel3"; 
            //  
            // coordsysText 
            //  
            resources.ApplyResources(this.coordsysText, "coordsysText"); 
            this.coordsysText.Name = "coordsysText"; 
            this.coordsysText.TextChanged += new System.EventHandler(this.coordsysText_TextChanged); 
            //  
            // panel4 
            //  
            resources.ApplyResources(this.panel4, "panel4"); 
            this.panel4.Name = "panel4"; 
            //  
            // coordsysButton 
            //  
            resources.ApplyResources(this.coordsysButton, "coordsysButton"); 
            this.coordsysButton.Name = "coordsysButton"; 
            this.coordsysButton.UseVisualStyleBackColor = true;  
            this.coordsysButton.Click += new System.EventHandler(this.button2_Click); 
            //  
            // panel5 
            //  
            this.panel5.Controls.Add(this.panel6); 
            resources.ApplyResources(this.panel5, "panel5"); 
            this.panel5.Name = "panel5"; 
            //  
            // panel6 
            //  
            this.panel6.Controls.Add(this.helpButton); 
            this.panel6.Controls.Add(this.cancelButton); 
            this.panel6.Controls.Add(this.okButton); 
            resources.ApplyResources(this.panel6, "panel6"); 
            this.panel6.Name = "panel6"; 
            //  
            // helpButton 
            //  
            resources.ApplyResources(this.helpButton, "helpButton"); 
            this.helpButton.Name = "helpButton"; 
            this.helpButton.UseVisualStyleBackColor = true;  
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click); 
            //  
            // CreateFileDialog 
            //  
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
            this.Controls.Add(this.panel5); 
            this.Controls.Add(this.panel3); 
            this.Controls.Add(this.label2); 
            this.Controls.Add(this.panel1); 
            this.Controls.Add(this.label1); 
            this.Name = "CreateFileDialog";
            this.ShowIcon = false; 
            this.ShowInTaskbar = false;
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton; 
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CreateFileDialog_HelpRequested); 
            this.panel1.ResumeLayout(false); 
            this.panel1.PerformLayout(); 
            this.panel3.ResumeLayout(false); 
            this.panel3.PerformLayout(); 
            this.panel5.ResumeLayout(false); 
            this.panel6.ResumeLayout(false); 
            this.ResumeLayout(false); 
            this.PerformLayout(); 
        }
        

        #endregion Windows Form Designer generated code
    }
}
