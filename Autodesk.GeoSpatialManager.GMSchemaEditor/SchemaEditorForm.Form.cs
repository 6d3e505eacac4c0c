/*
 * Builds the dialog's controls: a toolbar whose five buttons import, save and create schemas,
 * classes and properties; a bottom panel holding the help, dismiss and apply buttons; and a split
 * container whose left pane holds the schema tree. The right pane is left empty and serves as the
 * workspace for detail controls. Text and layout come from the form's resources, and an image list
 * gives the tree seven named node icons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public partial class SchemaEditorForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button dismissButton;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.SplitContainer splitContainer;
        private ItemTreeView treeViewSchemas;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Created when the form is built and passed by reference to DisplayDialog whenever no tree
        /// node is selected.
        /// </summary>
        private Autodesk.GeoSpatialManager.GMSchemaEditor.BaseControl blankPanel = new Autodesk.GeoSpatialManager.GMSchemaEditor.BaseControl();
        /// <summary>
        /// Holds a control whose removal from the workspace has been deferred by RemoveUserControl.
        /// </summary>
        private Autodesk.GeoSpatialManager.GMSchemaEditor.BaseControl deletedControl;
        private System.Windows.Forms.ToolStripButton toolStripButtonImportXMLFile;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveSchemaFile;
        private ItemTreeNode rootNode;
        private Item rootItem;
        private ToolStripButton toolStripButtonNewSchema;
        private System.Windows.Forms.ImageList imageListNodes;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private ToolStripButton toolStripButtonNewClass;
        private ToolStripButton toolStripButtonNewProperty;
        private Button helpButton;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the container's components, such as the image list and context menu, are
            // released here; the base call disposes the child controls.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SchemaEditorForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonImportXMLFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveSchemaFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewSchema = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewClass = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewProperty = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.helpButton = new System.Windows.Forms.Button();
            this.dismissButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.imageListNodes = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.treeViewSchemas = new Autodesk.GeoSpatialManager.GMSchemaEditor.ItemTreeView();
            this.toolStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonImportXMLFile,
            this.toolStripButtonSaveSchemaFile,
            this.toolStripButtonNewSchema,
            this.toolStripButtonNewClass,
            this.toolStripButtonNewProperty});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripButtonImportXMLFile
            // 
            resources.ApplyResources(this.toolStripButtonImportXMLFile, "toolStripButtonImportXMLFile");
            this.toolStripButtonImportXMLFile.Name = "toolStripButtonImportXMLFile";
            this.toolStripButtonImportXMLFile.Click += new System.EventHandler(this.toolStripButtonLoadSchemaFile_Click);
            // 
            // toolStripButtonSaveSchemaFile
            // 
            resources.ApplyResources(this.toolStripButtonSaveSchemaFile, "toolStripButtonSaveSchemaFile");
            this.toolStripButtonSaveSchemaFile.Name = "toolStripButtonSaveSchemaFile";
            this.toolStripButtonSaveSchemaFile.Click += new System.EventHandler(this.toolStripButtonSaveSchemaFile_Click);
            // 
            // toolStripButtonNewSchema
            // 
            resources.ApplyResources(this.toolStripButtonNewSchema, "toolStripButtonNewSchema");
            this.toolStripButtonNewSchema.Name = "toolStripButtonNewSchema";
            this.toolStripButtonNewSchema.Click += new System.EventHandler(this.toolStripButtonNewSchema_Click);
            // 
            // toolStripButtonNewClass
            // 
            resources.ApplyResources(this.toolStripButtonNewClass, "toolStripButtonNewClass");
            this.toolStripButtonNewClass.Name = "toolStripButtonNewClass";
            this.toolStripButtonNewClass.Click += new System.EventHandler(this.toolStripButtonNewClass_Click);
            // 
            // toolStripButtonNewProperty
            // 
            resources.ApplyResources(this.toolStripButtonNewProperty, "toolStripButtonNewProperty");
            this.toolStripButtonNewProperty.Name = "toolStripButtonNewProperty";
            this.toolStripButtonNewProperty.Click += new System.EventHandler(this.toolStripButtonNewProperty_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.helpButton);
            this.panel1.Controls.Add(this.dismissButton);
            this.panel1.Controls.Add(this.applyButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // dismissButton
            // 
            resources.ApplyResources(this.dismissButton, "dismissButton");
            this.dismissButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.dismissButton.Name = "dismissButton";
            this.dismissButton.UseVisualStyleBackColor = true;
            this.dismissButton.Click += new System.EventHandler(this.dismissButton_Click);
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Name = "applyButton";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.treeViewSchemas);
            this.splitContainer.Panel1.Controls.Add(this.panel2);
            // 
            // imageListNodes
            // 
            this.imageListNodes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListNodes.ImageStream")));
            this.imageListNodes.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListNodes.Images.SetKeyName(0, "schema");
            this.imageListNodes.Images.SetKeyName(1, "concrete_class");
            this.imageListNodes.Images.SetKeyName(2, "abstract_class");
            this.imageListNodes.Images.SetKeyName(3, "geometry_property");
            this.imageListNodes.Images.SetKeyName(4, "data_property");
            this.imageListNodes.Images.SetKeyName(5, "object_property");
            this.imageListNodes.Images.SetKeyName(6, "association_property");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // treeViewSchemas
            // 
            resources.ApplyResources(this.treeViewSchemas, "treeViewSchemas");
            this.treeViewSchemas.ImageList = this.imageListNodes;
            this.treeViewSchemas.Name = "treeViewSchemas";
            this.treeViewSchemas.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewSchemas_MouseClick);
            this.treeViewSchemas.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSchemas_AfterSelect);
            this.treeViewSchemas.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewSchemas_BeforeSelect);
            // 
            // SchemaEditorForm
            // 
            this.AcceptButton = this.applyButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.dismissButton;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SchemaEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SchemaEditorForm_HelpRequested);
            this.Load += new System.EventHandler(this.SchemaEditorForm_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
