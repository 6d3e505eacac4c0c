namespace Autodesk.Gis.Map.BulkCopyManager
{
    partial class BulkCopyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkCopyForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.sourceConnectionName = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.sourceVersion = new System.Windows.Forms.ComboBox();
            this.sourceTreeView = new Autodesk.Gis.Map.BulkCopyManager.CheckBoxTreeView();
            this.targetTreeView = new Autodesk.Gis.Map.BulkCopyManager.SyncTreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.targetConnectionName = new System.Windows.Forms.ComboBox();
            this.targetVersion = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.IgnoreInsertErrors = new System.Windows.Forms.CheckBox();
            this.IgnoreUnmatchedData = new System.Windows.Forms.CheckBox();
            this.IgnoreCoordinateSystem = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.DefaultValue = new System.Windows.Forms.TextBox();
            this.DefaultValueTypeList = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.startCopyButton = new System.Windows.Forms.Button();
            this.horizontalLine1 = new Autodesk.Gis.Map.BulkCopyManager.HorizontalLine();
            this.DestinationContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel5, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.horizontalLine1, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel6);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel8, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel9, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.sourceTreeView, 0, 2);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.sourceConnectionName, 1, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // sourceConnectionName
            // 
            resources.ApplyResources(this.sourceConnectionName, "sourceConnectionName");
            this.sourceConnectionName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sourceConnectionName.FormattingEnabled = true;
            this.sourceConnectionName.Name = "sourceConnectionName";
            this.sourceConnectionName.SelectedIndexChanged += new System.EventHandler(this.SourceConnectionName_SelectedIndexChanged);
            // 
            // tableLayoutPanel9
            // 
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel9.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.sourceVersion, 1, 0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // sourceVersion
            // 
            resources.ApplyResources(this.sourceVersion, "sourceVersion");
            this.sourceVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sourceVersion.FormattingEnabled = true;
            this.sourceVersion.Name = "sourceVersion";
            this.sourceVersion.SelectedIndexChanged += new System.EventHandler(this.sourceVersion_SelectedIndexChanged);
            // 
            // sourceTreeView
            // 
            this.sourceTreeView.BindTreeView = this.targetTreeView;
            this.sourceTreeView.CheckBoxes = true;
            resources.ApplyResources(this.sourceTreeView, "sourceTreeView");
            this.sourceTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.sourceTreeView.FullRowSelect = true;
            this.sourceTreeView.HideSelection = false;
            this.sourceTreeView.ImageList = this.imageList1;
            this.sourceTreeView.Name = "sourceTreeView";
            // 
            // targetTreeView
            // 
            this.targetTreeView.BindTreeView = this.sourceTreeView;
            resources.ApplyResources(this.targetTreeView, "targetTreeView");
            this.targetTreeView.FullRowSelect = true;
            this.targetTreeView.HideSelection = false;
            this.targetTreeView.ItemHeight = 16;
            this.targetTreeView.Name = "targetTreeView";
            this.targetTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.targetTreeView_MouseUp);
            this.targetTreeView.MouseLeave += new System.EventHandler(this.targetTreeView_MouseLeave);
            this.targetTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.targetTreeView_KeyDown);
            this.targetTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.targetTreeView_MouseDown);
            this.targetTreeView.Leave += new System.EventHandler(this.targetTreeView_Leave);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "schema.ico");
            this.imageList1.Images.SetKeyName(1, "concrete_class.ico");
            this.imageList1.Images.SetKeyName(2, "data_property.ico");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel7);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.targetConnectionName, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.targetVersion, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.targetTreeView, 0, 2);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // targetConnectionName
            // 
            resources.ApplyResources(this.targetConnectionName, "targetConnectionName");
            this.targetConnectionName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.targetConnectionName.FormattingEnabled = true;
            this.targetConnectionName.Name = "targetConnectionName";
            this.targetConnectionName.SelectedIndexChanged += new System.EventHandler(this.TargetConnectionName_SelectedIndexChanged);
            // 
            // targetVersion
            // 
            resources.ApplyResources(this.targetVersion, "targetVersion");
            this.targetVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.targetVersion.FormattingEnabled = true;
            this.targetVersion.Name = "targetVersion";
            this.targetVersion.SelectedIndexChanged += new System.EventHandler(this.targetVersion_SelectedIndexChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.IgnoreInsertErrors, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.IgnoreUnmatchedData, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.IgnoreCoordinateSystem, 0, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // IgnoreInsertErrors
            // 
            resources.ApplyResources(this.IgnoreInsertErrors, "IgnoreInsertErrors");
            this.IgnoreInsertErrors.Name = "IgnoreInsertErrors";
            this.IgnoreInsertErrors.UseVisualStyleBackColor = true;
            // 
            // IgnoreUnmatchedData
            // 
            resources.ApplyResources(this.IgnoreUnmatchedData, "IgnoreUnmatchedData");
            this.IgnoreUnmatchedData.Name = "IgnoreUnmatchedData";
            this.IgnoreUnmatchedData.UseVisualStyleBackColor = true;
            // 
            // IgnoreCoordinateSystem
            // 
            resources.ApplyResources(this.IgnoreCoordinateSystem, "IgnoreCoordinateSystem");
            this.IgnoreCoordinateSystem.Name = "IgnoreCoordinateSystem";
            this.IgnoreCoordinateSystem.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.DefaultValue, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.DefaultValueTypeList, 1, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // DefaultValue
            // 
            resources.ApplyResources(this.DefaultValue, "DefaultValue");
            this.DefaultValue.Name = "DefaultValue";
            // 
            // DefaultValueTypeList
            // 
            this.DefaultValueTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DefaultValueTypeList.FormattingEnabled = true;
            resources.ApplyResources(this.DefaultValueTypeList, "DefaultValueTypeList");
            this.DefaultValueTypeList.Name = "DefaultValueTypeList";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.button1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.button2, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.button4, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.button5, 3, 0);
            this.tableLayoutPanel5.Controls.Add(this.startCopyButton, 1, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // button4
            // 
            this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // startCopyButton
            // 
            resources.ApplyResources(this.startCopyButton, "startCopyButton");
            this.startCopyButton.Name = "startCopyButton";
            this.startCopyButton.UseVisualStyleBackColor = true;
            this.startCopyButton.Click += new System.EventHandler(this.startCopyButton_Click);
            // 
            // horizontalLine1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.horizontalLine1, 2);
            resources.ApplyResources(this.horizontalLine1, "horizontalLine1");
            this.horizontalLine1.LineColor = System.Drawing.SystemColors.ControlDark;
            this.horizontalLine1.LineMargin = new System.Windows.Forms.Padding(5);
            this.horizontalLine1.LineWidth = 3;
            this.horizontalLine1.Name = "horizontalLine1";
            // 
            // DestinationContextMenu
            // 
            this.DestinationContextMenu.Name = "DestinationContextMenu";
            resources.ApplyResources(this.DestinationContextMenu, "DestinationContextMenu");
            // 
            // BulkCopyForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button4;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BulkCopyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BulkCopyForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BulkCopyForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.BulkCopyForm_HelpRequested);
            this.Load += new System.EventHandler(this.BulkCopyForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox IgnoreInsertErrors;
        private System.Windows.Forms.CheckBox IgnoreUnmatchedData;
        private System.Windows.Forms.CheckBox IgnoreCoordinateSystem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox DefaultValue;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Button startCopyButton;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox sourceConnectionName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox targetConnectionName;
        private System.Windows.Forms.ComboBox targetVersion;
        private SyncTreeView targetTreeView;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ComboBox sourceVersion;
        private System.Windows.Forms.ComboBox DefaultValueTypeList;
        private System.Windows.Forms.ContextMenuStrip DestinationContextMenu;
        private HorizontalLine horizontalLine1;
        private CheckBoxTreeView sourceTreeView;
    }
}
