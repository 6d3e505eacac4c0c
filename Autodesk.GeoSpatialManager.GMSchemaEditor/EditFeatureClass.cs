/*
 * Edits one feature class of a schema in a two-tab Windows Forms control. The first tab holds the
 * logical definition: name, description, class type, base class, abstract flag, identifier
 * properties, unique constraints, and the locking and long-transaction flags. The second tab holds
 * the provider's physical mapping. InitializeDataValue fills the controls from the FeatureClass,
 * and setControlStatus enables them by provider capability and by whether the class is already
 * created. Every edit handler then reports through SetLogicalOrPhysicalChanged. Unique constraints
 * live in a detached TreeNode store, and only the one picked in comboBoxConstraints is shown, as
 * clones, in the constraint tree; DoCommit gathers every value and hands it to CommitHandle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.Schema;
using Autodesk.Gis.Fdo.Constants;
using Autodesk.Gis.Common.Portable;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// Members such as SourceItem, IsChanged, IsPhysicalMappingChanged, Commit, Cancel and
    /// CommitHandle are used here without being declared in this class, so they come from
    /// BaseControl.
    /// </summary>
    public class EditFeatureClass : BaseControl
    {
        #region data members

        /// <summary>
        /// The class being edited. The constructor sets it before InitializeDataValue runs, because
        /// that method reads it, and Clone replaces it.
        /// </summary>
        private FeatureClass _feature = null;
        /// <summary>
        /// Working copy of the physical settings, shown in propertyGridClassPhysical. It reaches
        /// _feature only in DoCommit, and buttonSetAllToDefault_Click swaps it for a default
        /// object.
        /// </summary>
        private ClassPhysicalSettings _localClassPhysicalSettings = null; 
        
        //Control Data member
        private System.Windows.Forms.TreeNode constraintTreeNode = null;
        /// <summary>
        /// Numeric suffix for generated constraint names, starting at 1. It is never reset, so
        /// numbering continues across AddConstraint calls and new constraints, and names stay
        /// distinct within this control.
        /// </summary>
        private int constraintCount = 1;
        /// <summary>
        /// Name of the constraint whose properties are currently in the constraint view. "" means
        /// none is shown, and SyncConstraint then writes nothing back.
        /// </summary>
        private string lastEditConstraint = "";

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs. Texts, sizes and positions come from the resource file through
        /// ApplyResources, and the event wiring here is what connects each control to its handler
        /// further down. Row indexes in tableLayoutPanel8 set the vertical order of the first tab,
        /// with the commit buttons in row 17 at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFeatureClass));
            this.label1 = new System.Windows.Forms.Label();
            this.EditName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.EditDescription = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ComboType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.identifier = new System.Windows.Forms.TreeView();
            this.label6 = new System.Windows.Forms.Label();
            this.labelLocking = new System.Windows.Forms.Label();
            this.labelLongTrans = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.RadioAbstractYes = new System.Windows.Forms.RadioButton();
            this.RadioAbstractNo = new System.Windows.Forms.RadioButton();
            this.ComboBaseClass = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCommit = new System.Windows.Forms.Button();
            this.btnRollback = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.constraint = new System.Windows.Forms.TreeView();
            this.tableLayoutPanelPhysical = new System.Windows.Forms.TableLayoutPanel();
            this.labelTableName = new System.Windows.Forms.Label();
            this.textBoxTableName = new System.Windows.Forms.TextBox();
            this.labelPhysical = new System.Windows.Forms.Label();
            this.propertyGridClassPhysical = new System.Windows.Forms.PropertyGrid();
            this.buttonSetAllToDefault = new System.Windows.Forms.Button();
            this.tableLayoutPanelPhysicalOK = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPhysicalOK = new System.Windows.Forms.Button();
            this.buttonPhysicalCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxConstraints = new System.Windows.Forms.ComboBox();
            this.buttonNewConstraint = new System.Windows.Forms.Button();
            this.buttonDeleteConstraint = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.radioYesLocking = new System.Windows.Forms.RadioButton();
            this.radioNoLocking = new System.Windows.Forms.RadioButton();
            this.radioYesLongTrans = new System.Windows.Forms.RadioButton();
            this.radioNoLongTrans = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.tableLayoutPanelPhysical.SuspendLayout();
            this.tableLayoutPanelPhysicalOK.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // EditName
            // 
            resources.ApplyResources(this.EditName, "EditName");
            this.EditName.Name = "EditName";
            this.EditName.TextChanged += new System.EventHandler(this.EditName_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // EditDescription
            // 
            resources.ApplyResources(this.EditDescription, "EditDescription");
            this.EditDescription.Name = "EditDescription";
            this.EditDescription.TextChanged += new System.EventHandler(this.EditDescription_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // ComboType
            // 
            this.ComboType.DisplayMember = "name";
            resources.ApplyResources(this.ComboType, "ComboType");
            this.ComboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboType.FormattingEnabled = true;
            this.ComboType.Items.AddRange(new object[] {
            new System.Windows.Forms.ColumnStyle(((System.Windows.Forms.SizeType)(resources.GetObject("ComboType.Items"))), ((float)(resources.GetObject("ComboType.Items1")))),
            new System.Windows.Forms.ColumnStyle(((System.Windows.Forms.SizeType)(resources.GetObject("ComboType.Items2"))), ((float)(resources.GetObject("ComboType.Items3")))),
            new System.Windows.Forms.ColumnStyle(((System.Windows.Forms.SizeType)(resources.GetObject("ComboType.Items4"))), ((float)(resources.GetObject("ComboType.Items5"))))});
            this.ComboType.Name = "ComboType";
            this.ComboType.ValueMember = "value";
            this.ComboType.SelectedIndexChanged += new System.EventHandler(this.ComboType_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.identifier, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.button1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.button2, 0, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel4_Paint);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.toolTip1.SetToolTip(this.button1, resources.GetString("button1.ToolTip"));
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.toolTip1.SetToolTip(this.button2, resources.GetString("button2.ToolTip"));
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // identifier
            // 
            this.identifier.CheckBoxes = true;
            resources.ApplyResources(this.identifier, "identifier");
            this.identifier.Name = "identifier";
            this.identifier.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.identifier_AfterCheck);
            this.identifier.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.identifier_BeforeCheck);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // labelLocking
            // 
            resources.ApplyResources(this.labelLocking, "labelLocking");
            this.labelLocking.Name = "labelLocking";
            // 
            // labelLongTrans
            // 
            resources.ApplyResources(this.labelLongTrans, "labelLongTrans");
            this.labelLongTrans.Name = "labelLongTrans";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.RadioAbstractYes, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.RadioAbstractNo, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.TabStop = true;
            // 
            // RadioAbstractYes
            // 
            resources.ApplyResources(this.RadioAbstractYes, "RadioAbstractYes");
            this.RadioAbstractYes.Name = "RadioAbstractYes";
            this.RadioAbstractYes.TabStop = true;
            this.RadioAbstractYes.UseVisualStyleBackColor = true;
            this.RadioAbstractYes.CheckedChanged += new System.EventHandler(this.RadioAbstractYes_CheckedChanged);
            // 
            // RadioAbstractNo
            // 
            resources.ApplyResources(this.RadioAbstractNo, "RadioAbstractNo");
            this.RadioAbstractNo.Checked = true;
            this.RadioAbstractNo.Name = "RadioAbstractNo";
            this.RadioAbstractNo.TabStop = true;
            this.RadioAbstractNo.UseVisualStyleBackColor = true;
            this.RadioAbstractNo.CheckedChanged += new System.EventHandler(this.RadioAbstractNo_CheckedChanged);
            // 
            // ComboBaseClass
            // 
            this.ComboBaseClass.DisplayMember = "name";
            resources.ApplyResources(this.ComboBaseClass, "ComboBaseClass");
            this.ComboBaseClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBaseClass.FormattingEnabled = true;
            this.ComboBaseClass.Name = "ComboBaseClass";
            this.ComboBaseClass.ValueMember = "value";
            this.ComboBaseClass.SelectedIndexChanged += new System.EventHandler(this.ComboBaseClass_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.btnCommit, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.btnRollback, 1, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // btnCommit
            // 
            resources.ApplyResources(this.btnCommit, "btnCommit");
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.UseVisualStyleBackColor = true;
            this.btnCommit.Click += new System.EventHandler(this.button5_Click);
            // 
            // btnRollback
            // 
            resources.ApplyResources(this.btnRollback, "btnRollback");
            this.btnRollback.Name = "btnRollback";
            this.btnRollback.UseVisualStyleBackColor = true;
            this.btnRollback.Click += new System.EventHandler(this.button6_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tableLayoutPanel8);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel7, 0, 17);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel5, 0, 14);
            this.tableLayoutPanel8.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.label6, 0, 12);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel3, 0, 11);
            this.tableLayoutPanel8.Controls.Add(this.label5, 0, 10);
            this.tableLayoutPanel8.Controls.Add(this.label4, 0, 6);
            this.tableLayoutPanel8.Controls.Add(this.ComboType, 0, 5);
            this.tableLayoutPanel8.Controls.Add(this.label3, 0, 4);
            this.tableLayoutPanel8.Controls.Add(this.EditDescription, 0, 3);
            this.tableLayoutPanel8.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel8.Controls.Add(this.EditName, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.ComboBaseClass, 0, 7);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel2, 0, 9);
            this.tableLayoutPanel8.Controls.Add(this.label11, 0, 8);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel9, 0, 15);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel10, 0, 16);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel1, 0, 13);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.constraint, 0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.button3, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.button4, 0, 1);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.toolTip1.SetToolTip(this.button3, resources.GetString("button3.ToolTip"));
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.toolTip1.SetToolTip(this.button4, resources.GetString("button4.ToolTip"));
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // tableLayoutPanel9
            // 
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel9.Controls.Add(this.labelLocking, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.radioYesLocking, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.radioNoLocking, 2, 0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            // 
            // tableLayoutPanel10
            // 
            resources.ApplyResources(this.tableLayoutPanel10, "tableLayoutPanel10");
            this.tableLayoutPanel10.Controls.Add(this.labelLongTrans, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.radioYesLongTrans, 1, 0);
            this.tableLayoutPanel10.Controls.Add(this.radioNoLongTrans, 2, 0);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            // 
            // constraint
            // 
            this.constraint.CheckBoxes = true;
            resources.ApplyResources(this.constraint, "constraint");
            this.constraint.Name = "constraint";
            this.constraint.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.constraint_AfterCheck);
            this.constraint.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.constraint_BeforeCheck);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tableLayoutPanelPhysical);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelPhysical
            // 
            resources.ApplyResources(this.tableLayoutPanelPhysical, "tableLayoutPanelPhysical");
            this.tableLayoutPanelPhysical.Controls.Add(this.labelTableName, 0, 0);
            this.tableLayoutPanelPhysical.Controls.Add(this.textBoxTableName, 0, 1);
            this.tableLayoutPanelPhysical.Controls.Add(this.labelPhysical, 0, 2);
            this.tableLayoutPanelPhysical.Controls.Add(this.propertyGridClassPhysical, 0, 3);
            this.tableLayoutPanelPhysical.Controls.Add(this.buttonSetAllToDefault, 0, 4);
            this.tableLayoutPanelPhysical.Controls.Add(this.tableLayoutPanelPhysicalOK, 0, 5);
            this.tableLayoutPanelPhysical.Name = "tableLayoutPanelPhysical";
            // 
            // labelTableName
            // 
            resources.ApplyResources(this.labelTableName, "labelTableName");
            this.labelTableName.Name = "labelTableName";
            // 
            // textBoxTableName
            // 
            resources.ApplyResources(this.textBoxTableName, "textBoxTableName");
            this.textBoxTableName.Name = "textBoxTableName";
            this.textBoxTableName.TextChanged += new System.EventHandler(this.textBoxTableName_TextChanged);
            // 
            // labelPhysical
            // 
            resources.ApplyResources(this.labelPhysical, "labelPhysical");
            this.labelPhysical.Name = "labelPhysical";
            // 
            // propertyGridClassPhysical
            // 
            resources.ApplyResources(this.propertyGridClassPhysical, "propertyGridClassPhysical");
            this.propertyGridClassPhysical.Name = "propertyGridClassPhysical";
            this.propertyGridClassPhysical.ToolbarVisible = false;
            this.propertyGridClassPhysical.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridClassPhysical_PropertyValueChanged);
            // 
            // buttonSetAllToDefault
            // 
            resources.ApplyResources(this.buttonSetAllToDefault, "buttonSetAllToDefault");
            this.buttonSetAllToDefault.Name = "buttonSetAllToDefault";
            this.buttonSetAllToDefault.UseVisualStyleBackColor = true;
            this.buttonSetAllToDefault.Click += new System.EventHandler(this.buttonSetAllToDefault_Click);
            // 
            // tableLayoutPanelPhysicalOK
            // 
            resources.ApplyResources(this.tableLayoutPanelPhysicalOK, "tableLayoutPanelPhysicalOK");
            this.tableLayoutPanelPhysicalOK.Controls.Add(this.buttonPhysicalOK, 0, 0);
            this.tableLayoutPanelPhysicalOK.Controls.Add(this.buttonPhysicalCancel, 1, 0);
            this.tableLayoutPanelPhysicalOK.Name = "tableLayoutPanelPhysicalOK";
            // 
            // buttonPhysicalOK
            // 
            resources.ApplyResources(this.buttonPhysicalOK, "buttonPhysicalOK");
            this.buttonPhysicalOK.Name = "buttonPhysicalOK";
            this.buttonPhysicalOK.UseVisualStyleBackColor = true;
            this.buttonPhysicalOK.Click += new System.EventHandler(this.buttonPhysicalOK_Click);
            // 
            // buttonPhysicalCancel
            // 
            resources.ApplyResources(this.buttonPhysicalCancel, "buttonPhysicalCancel");
            this.buttonPhysicalCancel.Name = "buttonPhysicalCancel";
            this.buttonPhysicalCancel.UseVisualStyleBackColor = true;
            this.buttonPhysicalCancel.Click += new System.EventHandler(this.buttonPhysicalCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.comboBoxConstraints, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonNewConstraint, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonDeleteConstraint, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // comboBoxConstraints
            // 
            resources.ApplyResources(this.comboBoxConstraints, "comboBoxConstraints");
            this.comboBoxConstraints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConstraints.FormattingEnabled = true;
            this.comboBoxConstraints.Name = "comboBoxConstraints";
            this.comboBoxConstraints.SelectedIndexChanged += new System.EventHandler(this.comboBoxConstraints_SelectedIndexChanged);
            // 
            // buttonNewConstraint
            // 
            resources.ApplyResources(this.buttonNewConstraint, "buttonNewConstraint");
            this.buttonNewConstraint.Name = "buttonNewConstraint";
            this.buttonNewConstraint.UseVisualStyleBackColor = true;
            this.buttonNewConstraint.Click += new System.EventHandler(this.buttonNewConstraint_Click);
            // 
            // buttonDeleteConstraint
            // 
            resources.ApplyResources(this.buttonDeleteConstraint, "buttonDeleteConstraint");
            this.buttonDeleteConstraint.Name = "buttonDeleteConstraint";
            this.buttonDeleteConstraint.UseVisualStyleBackColor = true;
            this.buttonDeleteConstraint.Click += new System.EventHandler(this.buttonDeleteConstraint_Click);
            // 
            // radioYesLocking
            // 
            resources.ApplyResources(this.radioYesLocking, "radioYesLocking");
            this.radioYesLocking.Name = "radioYesLocking";
            this.radioYesLocking.TabStop = true;
            this.radioYesLocking.UseVisualStyleBackColor = true;
            this.radioYesLocking.CheckedChanged += new System.EventHandler(this.radioYesLocking_CheckedChanged);
            // 
            // radioNoLocking
            // 
            resources.ApplyResources(this.radioNoLocking, "radioNoLocking");
            this.radioNoLocking.Name = "radioNoLocking";
            this.radioNoLocking.TabStop = true;
            this.radioNoLocking.UseVisualStyleBackColor = true;
            this.radioNoLocking.CheckedChanged += new System.EventHandler(this.radioNoButton_CheckedChanged);
            // 
            // radioYesLongTrans
            // 
            resources.ApplyResources(this.radioYesLongTrans, "radioYesLongTrans");
            this.radioYesLongTrans.Name = "radioYesLongTrans";
            this.radioYesLongTrans.TabStop = true;
            this.radioYesLongTrans.UseVisualStyleBackColor = true;
            this.radioYesLongTrans.CheckedChanged += new System.EventHandler(this.radioYesLongTrans_CheckedChanged);
            // 
            // radioNoLongTrans
            // 
            resources.ApplyResources(this.radioNoLongTrans, "radioNoLongTrans");
            this.radioNoLongTrans.Name = "radioNoLongTrans";
            this.radioNoLongTrans.TabStop = true;
            this.radioNoLongTrans.UseVisualStyleBackColor = true;
            this.radioNoLongTrans.CheckedChanged += new System.EventHandler(this.radioNoLongTrans_CheckedChanged);
            // 
            // EditFeatureClass
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "EditFeatureClass";
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.tableLayoutPanelPhysical.ResumeLayout(false);
            this.tableLayoutPanelPhysical.PerformLayout();
            this.tableLayoutPanelPhysicalOK.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Holds toolTip1, which is created with this container, so that Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox EditName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox EditDescription;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ComboType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelLocking;
        private System.Windows.Forms.Label labelLongTrans;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.RadioButton RadioAbstractYes;
        private System.Windows.Forms.RadioButton RadioAbstractNo;
        private System.Windows.Forms.ComboBox ComboBaseClass;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Button btnCommit;
        private System.Windows.Forms.Button btnRollback;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.TreeView identifier;
        private System.Windows.Forms.TreeView constraint;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPhysical;
        private System.Windows.Forms.Label labelTableName;
        private System.Windows.Forms.TextBox textBoxTableName;
        private System.Windows.Forms.Label labelPhysical;
        private System.Windows.Forms.PropertyGrid propertyGridClassPhysical;
        private System.Windows.Forms.Button buttonSetAllToDefault;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPhysicalOK;
        private System.Windows.Forms.Button buttonPhysicalOK;
        private System.Windows.Forms.Button buttonPhysicalCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox comboBoxConstraints;
        private System.Windows.Forms.Button buttonNewConstraint;
        private System.Windows.Forms.Button buttonDeleteConstraint;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RadioButton radioYesLocking;
        private System.Windows.Forms.RadioButton radioNoLocking;
        private System.Windows.Forms.RadioButton radioYesLongTrans;
        private System.Windows.Forms.RadioButton radioNoLongTrans;

        #endregion

        #region Windows Controller function

        /// <summary>
        /// feature is stored before InitializeComponent and InitializeDataValue, since filling the
        /// controls reads _feature. rollback and commit go to BaseControl, and the two flags give
        /// the starting changed state.
        /// </summary>
        public EditFeatureClass(
            SchemaEditorForm mainForm,
            FeatureClass feature,
            Action.RollbackHandler rollback,
            Action.CommitHandler commit,
            bool isChanged,
            bool isChangingPhysicalMapping)
            : base(mainForm, feature, null, rollback, commit)
        {
            _feature = feature;
            InitializeComponent();
            InitializeDataValue();

            // This runs after InitializeDataValue because filling the controls there raises
            // TextChanged and CheckedChanged handlers that mark the control as changed. This call
            // then applies the flags passed in.
            SetLogicalOrPhysicalChanged(isChanged, isChangingPhysicalMapping);

            // Both accept buttons start enabled when either a logical or a physical change is
            // pending. For example, isChanged false with isChangingPhysicalMapping true enables
            // both.
            this.btnCommit.Enabled = (this.buttonPhysicalOK.Enabled) = isChanged ? true : isChangingPhysicalMapping;
        }

        public EditFeatureClass(
            SchemaEditorForm mainForm,
            FeatureClass feature,
            Action.RollbackHandler rollback,
            Action.CommitHandler commit,
            bool isChanged,
            bool isChangingPhysicalMapping,
            bool isCreating)
            : this(mainForm, feature, rollback, commit, isChanged, isChangingPhysicalMapping)
        {
            // This runs after the chained constructor, so it overrides the ComboType state that
            // setControlStatus set. The type can be picked only while the class is being created
            // and the provider supports schema modification.
            this.ComboType.Enabled = isCreating && SchemaEditorForm.ProviderCapabilities.SupportsSchemaModification;
        }

        #endregion

        #region Base Class Virtual Function

        /// <summary>
        /// Chooses the accept and cancel buttons by tab: index 0 is the logical tab with
        /// btnCommit/btnRollback, and any other index is the physical tab with
        /// buttonPhysicalOK/buttonPhysicalCancel.
        /// </summary>
        public override Button AcceptButton
        {
            get
            {
                if (this.tabControl1.SelectedIndex == 0)
                    return this.btnCommit;
                else
                    return this.buttonPhysicalOK;
            }
        }

        public override Button CancelButton
        {
            get
            {
                if (this.tabControl1.SelectedIndex == 0)
                    return this.btnRollback;
                else
                    return this.buttonPhysicalCancel;
            }
        }

        /// <summary>
        /// The edited class is taken from the other control before BaseControl copies its own
        /// state.
        /// </summary>
        public override void Clone(BaseControl control)
        {
            _feature = ((EditFeatureClass)control)._feature;
            base.Clone(control);
        }

        /// <summary>
        /// Loads every control from _feature. The class type is set before the base-class list is
        /// built, because that list is filtered by type. The physical settings object is set before
        /// the property grid and table name box use it. setControlStatus runs last so its enabled
        /// states are not changed by the loading steps.
        /// </summary>
        protected override void InitializeDataValue()
        {
            FeatureClass thisItem = _feature;

            string name = thisItem.Name;
            string description = thisItem.Description;
            Autodesk.Gis.Fdo.Schema.ClassType thisType = thisItem.Type;

            string baseClass = null;
            // A base class name without a dot is qualified with the parent's name so that it
            // matches the "schema.class" values in ComboBaseClass. For example, "Roads" in schema
            // "Main" becomes "Main.Roads". An empty or already dotted name is used as it is.
            if (-1 == thisItem.BaseClass.IndexOf((".")) && thisItem.BaseClass != "")
            {
                baseClass = thisItem.Parent.Name + "." + thisItem.BaseClass;
            }
            else
            {
                baseClass = thisItem.BaseClass;
            }

            bool isAbstract = thisItem.IsAbstract;
            List<String> identify = thisItem.IdentifierProperties;
            List<List<String>> constr = thisItem.UniqueConstraints;

            bool isLockChecked = thisItem.IsLock;
            bool isLongTransChecked = thisItem.IsLongTrans;
           

            EditName.Text = name;
            EditDescription.Text = description;

            // The handler is detached while the data source and value are set, so loading neither
            // marks the control as changed nor rebuilds the base-class list from a transient type.
            this.ComboType.SelectedIndexChanged -= new System.EventHandler(this.ComboType_SelectedIndexChanged);
            this.ComboType.DataSource = SchemaEditorForm.ProviderCapabilities.ClassTypeTable;

            this.ComboType.SelectedValue = (int)thisType;
            this.ComboType.SelectedIndexChanged += new System.EventHandler(this.ComboType_SelectedIndexChanged);

            // The item two levels above the class holds the schemas, and AddAllClassAndSelect
            // walks its children to offer base classes from every schema.
            Item schemaList = SourceItem.Parent.Parent;
            AddAllClassAndSelect(schemaList, thisItem, thisType, baseClass);

            // Only the Yes radio is set. RadioAbstractNo shares tableLayoutPanel2 with it, so
            // WinForms clears one when the other is checked.
            RadioAbstractYes.Checked = isAbstract;

            AddIdentifier(_feature, identifier);
            AddConstraint(_feature, constraint);

            // Both radios of each pair are set explicitly so that exactly one of them reflects the
            // stored flag.
            this.radioYesLocking.Checked = isLockChecked;
            this.radioNoLocking.Checked = !isLockChecked;
            this.radioYesLongTrans.Checked = isLongTransChecked;
            this.radioNoLongTrans.Checked = !isLongTransChecked;

            // The settings object is assigned before textBoxTableName.Text because setting the
            // text can raise textBoxTableName_TextChanged, whose path casts
            // _localClassPhysicalSettings to the provider's settings type.
            if (SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.Oracle)
            {
                _localClassPhysicalSettings = ClassPhysicalSettings.CopyFrom(_feature.ClassPhysicalSettings);
                this.textBoxTableName.Text = ((ClassPhysicalSettings4Oracle)_localClassPhysicalSettings).TableName;
            }
            else if (SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.MySql)
            {
                _localClassPhysicalSettings = ClassPhysicalSettings.CopyFrom(_feature.ClassPhysicalSettings);
                this.textBoxTableName.Text = ((ClassPhysicalSettings4MySql)_localClassPhysicalSettings).TableName;
            }
            else if (SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.SqlServer)
            {
                _localClassPhysicalSettings = ClassPhysicalSettings.CopyFrom(_feature.ClassPhysicalSettings);
                this.textBoxTableName.Text = ((ClassPhysicalSettings4SqlServer)_localClassPhysicalSettings).TableName;
            }
            else
            {
                // Any other provider gets a new Oracle-type settings object, so
                // _localClassPhysicalSettings is never null after this block.
                _localClassPhysicalSettings = new ClassPhysicalSettings4Oracle();
            }

            // The physical tab is dropped for SDF, SHP and ArcSDE, and for any provider without
            // schema override support. The Count checks keep the page from being removed when it
            // is absent or added a second time.
            if (false
                || SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.Sdf
                || SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.Shp
                || SchemaEditorForm.ProviderType == SchemaEditorForm.FdoProviderType.ArcSDE
                || !SchemaEditorForm.ProviderCapabilities.SupportsSchemaOverrides)
            {
                if (this.tabControl1.Controls.Count > 1)
                    this.tabControl1.Controls.Remove(this.tabPage2);
            }
            else
            {
                if (this.tabControl1.Controls.Count == 1)
                    this.tabControl1.Controls.Add(this.tabPage2);
            }

            if (null != _localClassPhysicalSettings)
            {
                this.propertyGridClassPhysical.SelectedObject = _localClassPhysicalSettings;
                // The control's physical-change flag starts from the flag carried on the settings
                // object.
                this.IsPhysicalMappingChanged = _localClassPhysicalSettings.IsPhysicalMappingChanged;
            }

            setControlStatus(_feature.IsCreated);
        }

        /// <summary>
        /// A class already created (isCreated true) has its name, type, abstract flag, base class,
        /// identifiers, constraints and physical mapping locked. The description stays editable
        /// whenever the provider allows schema modification. Without schema modification support,
        /// every editing control is off.
        /// </summary>
        private void setControlStatus(bool isCreated)
        {
            bool supportsSchemaModification = SchemaEditorForm.ProviderCapabilities.SupportsSchemaModification;

            this.RadioAbstractYes.Enabled = isCreated ? false : supportsSchemaModification;
            this.RadioAbstractNo.Enabled = isCreated ? false : supportsSchemaModification;
            this.button1.Enabled = isCreated ? false : supportsSchemaModification;
            this.button2.Enabled = isCreated ? false : supportsSchemaModification;
            // The constraint reorder buttons also need composite unique value constraint support.
            this.button3.Enabled = isCreated || !SchemaEditorForm.ProviderCapabilities.SupportsCompositeUniqueValueConstraints ? false : supportsSchemaModification;
            this.button4.Enabled = isCreated || !SchemaEditorForm.ProviderCapabilities.SupportsCompositeUniqueValueConstraints ? false : supportsSchemaModification;
            // The locking and long-transaction radios are always disabled and serve as a read-only
            // display. Whether they are visible depends on provider support.
            this.radioYesLocking.Enabled = false;
            this.radioNoLocking.Enabled = false;
            this.radioYesLongTrans.Enabled = false;
            this.radioNoLongTrans.Enabled = false;
            this.EditName.Enabled = isCreated ? false : supportsSchemaModification;
            this.EditDescription.Enabled = supportsSchemaModification;
            this.ComboType.Enabled = isCreated ? false : supportsSchemaModification;
            // A base class can be chosen only when the provider supports inheritance.
            this.ComboBaseClass.Enabled = isCreated || !SchemaEditorForm.ProviderCapabilities.SupportsInheritance ? false : supportsSchemaModification;
            this.buttonNewConstraint.Enabled = isCreated || !SchemaEditorForm.ProviderCapabilities.SupportsCompositeUniqueValueConstraints ? false : supportsSchemaModification;
            this.buttonDeleteConstraint.Enabled = isCreated ? false : supportsSchemaModification;

            this.labelLocking.Visible = SchemaEditorForm.ProviderCapabilities.SupportLocking;
            this.radioYesLocking.Visible = SchemaEditorForm.ProviderCapabilities.SupportLocking;
            this.radioNoLocking.Visible = SchemaEditorForm.ProviderCapabilities.SupportLocking;
            this.labelLongTrans.Visible = SchemaEditorForm.ProviderCapabilities.SupportLongTransaction;
            this.radioYesLongTrans.Visible = SchemaEditorForm.ProviderCapabilities.SupportLongTransaction;
            this.radioNoLongTrans.Visible = SchemaEditorForm.ProviderCapabilities.SupportLongTransaction;

            this.textBoxTableName.Enabled = isCreated ? false : supportsSchemaModification;
            this.propertyGridClassPhysical.Enabled = isCreated ? false : supportsSchemaModification;
            this.buttonSetAllToDefault.Enabled = isCreated ? false : supportsSchemaModification;
        }

        /// <summary>
        /// Writes the table name box into the provider-specific settings and, when the settings
        /// object differs from the one on the feature, sets the physical-change flag on both this
        /// control and the settings object. For a provider outside the three, no table name is
        /// written, but the comparison still runs.
        /// </summary>
        protected void SaveAndCheckPhysicalIsChanged()
        {
            switch (SchemaEditorForm.ProviderType)
            {
                case SchemaEditorForm.FdoProviderType.Oracle:
                    ((ClassPhysicalSettings4Oracle)_localClassPhysicalSettings).TableName = this.textBoxTableName.Text;
                    break;
                case SchemaEditorForm.FdoProviderType.MySql:
                    ((ClassPhysicalSettings4MySql)_localClassPhysicalSettings).TableName = this.textBoxTableName.Text;
                    break;
                case SchemaEditorForm.FdoProviderType.SqlServer:
                    ((ClassPhysicalSettings4SqlServer)_localClassPhysicalSettings).TableName = this.textBoxTableName.Text;
                    break;
                default:
                    break;
            }


            // This uses the != operator on the two settings objects. While they differ, each call
            // marks a physical change again.
            if (_feature.ClassPhysicalSettings != _localClassPhysicalSettings)
            {
                IsPhysicalMappingChanged = true;
                _localClassPhysicalSettings.IsPhysicalMappingChanged = true;
                SetLogicalOrPhysicalChanged(IsChanged, IsPhysicalMappingChanged);
            }
        }

        #endregion       

        #region Local Function

        /// <summary>
        /// Fills ComboBaseClass with a leading empty entry and then every class of the same type in
        /// any schema, as "schema.class" for both the shown and the stored value. It then selects
        /// baseClassQualifiedName. The edited class itself is left out so it cannot be picked as
        /// its own base.
        /// </summary>
        private void AddAllClassAndSelect(Item grandpa, FeatureClass cls, Autodesk.Gis.Fdo.Schema.ClassType type, string baseClassQualifiedName)
        {
            DataTable table = new DataTable("BaseClass");
            table.Columns.Add("name");
            table.Columns.Add("value");

            //Add a empty class first
            DataRow rowEmpty = table.NewRow();
            rowEmpty["name"] = LocalizedStrings.GetString("AssocProperty.EmptyClass");
            rowEmpty["value"] = "";
            table.Rows.Add(rowEmpty);

            foreach (Schema itemFeature in grandpa.Children)
            {
                foreach (FeatureClass itemClass in itemFeature.Children)
                {
                    //if the class is the edit object, skip it;
                    if (cls.Parent.Name + "." + cls.Name == itemFeature.Name + "." + itemClass.Name)
                        continue;

                    // Only classes of the chosen type are offered. After ComboType changes, a base
                    // class of the old type therefore drops out of the list.
                    if (type != itemClass.Type)
                        continue;

                    DataRow cRow = table.NewRow();
                    cRow["name"] = itemFeature.Name + '.' + itemClass.Name;
                    cRow["value"] = itemFeature.Name + '.' + itemClass.Name;
                    table.Rows.Add(cRow);
                }
            }

            // The handler is detached so that replacing the data source and selection does not
            // mark the control as changed.
            ComboBaseClass.SelectedIndexChanged -= new System.EventHandler(this.ComboBaseClass_SelectedIndexChanged);
            this.ComboBaseClass.DataSource = table;
            this.ComboBaseClass.SelectedValue = baseClassQualifiedName;
            ComboBaseClass.SelectedIndexChanged += new System.EventHandler(this.ComboBaseClass_SelectedIndexChanged);
        }

        /// <summary>
        /// Rebuilds the constraint store from feature.UniqueConstraints. Each constraint becomes a
        /// child node named "Constraint" plus constraintCount, holding one node per data property,
        /// checked when that property belongs to the constraint. Each name is also added to
        /// comboBoxConstraints. The constraint view itself is filled when the combo selection
        /// changes.
        /// </summary>
        private void AddConstraint(FeatureClass feature, System.Windows.Forms.TreeView view)
        {
            constraintTreeNode = new System.Windows.Forms.TreeNode();
            view.Nodes.Clear();
            this.comboBoxConstraints.Items.Clear();

            foreach (List<String> constr in feature.UniqueConstraints)
            {
                string constrName = "Constraint" + constraintCount;
                constraintCount++;
                System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(constrName);
                node.Name = constrName;
                constraintTreeNode.Nodes.Add(node);
                this.comboBoxConstraints.Items.Add(node.Text);
                
                int i = 0;
                foreach (Property p in feature.Children)
                {
                    if (p.PropertyType == Autodesk.Gis.Fdo.Schema.PropertyType.Pt_DataProperty)
                    {
                        System.Windows.Forms.TreeNode pNode = new System.Windows.Forms.TreeNode(p.Name);
                        pNode.Name = p.Name;
                        pNode.Text = p.Name;
                        node.Nodes.Add(pNode);

                        // Checked nodes are renamed in turn to the constraint's entries, so the
                        // checked positions carry the constraint's own order. With data properties
                        // A, B, C and a constraint [C, A], node A becomes C and node C becomes A,
                        // giving C (checked), B, A (checked).
                        if (constr.Contains(p.Name))
                        {
                            if (i < constr.Count)
                            {
                                pNode.Name = constr[i];
                                pNode.Text = constr[i];
                                i += 1;
                            }
                            pNode.Checked = true;
                        }
                        else
                        {
                            pNode.Checked = false;
                        }
                    }
                }
            }

            // Deleting is possible only when a constraint exists and the provider supports both
            // composite unique constraints and schema modification.
            this.buttonDeleteConstraint.Enabled = this.comboBoxConstraints.Items.Count > 0 && SchemaEditorForm.ProviderCapabilities.SupportsCompositeUniqueValueConstraints && SchemaEditorForm.ProviderCapabilities.SupportsSchemaModification;
            
            // Selecting the first entry raises comboBoxConstraints_SelectedIndexChanged, which
            // loads that constraint into the view through NavigateToConstraint.
            if (this.comboBoxConstraints.Items.Count > 0)
                this.comboBoxConstraints.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies the visible constraint view back into the stored node of that name. A null or
        /// empty name, or one that matches no single node, leaves the store as it is.
        /// </summary>
        private void SyncConstraint(string constraintName)
        {
            if (string.IsNullOrEmpty(constraintName))
                return;
            System.Windows.Forms.TreeNode[] nodes = constraintTreeNode.Nodes.Find(constraintName, false);
            if (nodes.Length != 1)
                return;
            System.Windows.Forms.TreeNode syncNode = nodes[0];
            syncNode.Nodes.Clear();
            foreach (System.Windows.Forms.TreeNode n in this.constraint.Nodes)
            {
                // Clones are added because a TreeNode can belong to only one tree, and the view's
                // nodes must stay in the view.
                syncNode.Nodes.Add((System.Windows.Forms.TreeNode)n.Clone());
            }
        }

        /// <summary>
        /// Shows the named constraint in the constraint view. An unknown name, or one matching more
        /// than one node, leaves the view unchanged.
        /// </summary>
        private void NavigateToConstraint(string constraintName)
        {
            System.Windows.Forms.TreeNode[] nodes = constraintTreeNode.Nodes.Find(constraintName, false);
            if (nodes.Length != 1)
                return;
            // The constraint being left is saved first, because the next line discards the view's
            // nodes and the checks made in them.
            SyncConstraint(lastEditConstraint);
            this.constraint.Nodes.Clear();
            foreach(System.Windows.Forms.TreeNode node in nodes[0].Nodes)
            {
                this.constraint.Nodes.Add((System.Windows.Forms.TreeNode)node.Clone());
            }
            lastEditConstraint = constraintName;
        }

        /// <summary>
        /// Lists every data property as a checkable node, checked when it is an identifier. As in
        /// AddConstraint, checked nodes are renamed in identifier order. With properties A, B, C
        /// and identifiers [C, A], the tree reads C (checked), B, A (checked), so
        /// GetIdentifierFromTree returns [C, A].
        /// </summary>
        private void AddIdentifier(FeatureClass feature, System.Windows.Forms.TreeView view)
        {
            view.Nodes.Clear();
            int i = 0;
            foreach (Item value in feature.Children)
            {
                Property p = (Property)value;
                if (p.PropertyType == Autodesk.Gis.Fdo.Schema.PropertyType.Pt_DataProperty)
                {
                    System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(p.Name);
                    node.Name = p.Name;
                    node.Text = p.Name;
                    if (feature.IdentifierProperties.Contains(node.Name))
                    {
                        if (i < feature.IdentifierProperties.Count)
                        {
                            node.Name = feature.IdentifierProperties[i];
                            node.Text = feature.IdentifierProperties[i];
                            i += 1;
                        }
                        node.Checked = true;
                    }
                    else
                    {
                        node.Checked = false;
                    }
                    view.Nodes.Add(node);
                }
            }
        }

        #endregion

        #region Windows Event Function

        /// <summary>
        /// Locks ComboType and gathers every edited value. When a physical change is pending, it
        /// stores the result of ClassPhysicalSettings.CopyFrom(_localClassPhysicalSettings) on the
        /// feature. Everything then goes to CommitHandle, whose result is returned.
        /// </summary>
        protected override bool DoCommit()
        {
            this.ComboType.Enabled = false;

            string Name = EditName.Text;
            string Description = EditDescription.Text;
            Autodesk.Gis.Fdo.Schema.ClassType Type = this.Type();
            string BaseClass = this.GetBaseClassQualifiedName();
            bool Abstract = RadioAbstractYes.Checked;
            bool isLockChecked = this.radioYesLocking.Checked;
            bool isLongTransChecked = this.radioYesLongTrans.Checked;

            List<string> Identifier = GetIdentifierFromTree(identifier);
            // GetConstraints first saves the checks currently shown, so edits in the open
            // constraint view are included.
            List<List<String>> Constraints = GetConstraints();

            if (IsPhysicalMappingChanged)
            {
                _localClassPhysicalSettings.IsPhysicalMappingChanged = IsPhysicalMappingChanged;
                _feature.ClassPhysicalSettings = ClassPhysicalSettings.CopyFrom(_localClassPhysicalSettings);
            }

            return CommitHandle(
                Name,
                Description,
                Type,
                BaseClass,
                Abstract,
                Identifier,
                Constraints,
                isLockChecked,
                isLongTransChecked,
                _localClassPhysicalSettings);
        }

        /// <summary>
        /// Checks run in this order: empty name, invalid characters, a name clash with a sibling
        /// class, name too long, description too long, a circular base class, then physical table
        /// name too long. The first failure shows a message, switches to the tab holding the field,
        /// focuses it, and returns false. The character and length checks on the name apply only to
        /// classes not yet created.
        /// </summary>
        protected override bool CheckValidated()
        {
            NameValidatingError error = _feature.ValidateName(EditName.Text);

            if (NameValidatingError.ErrEmpty == error)
            {
                GMErrorHandler.Instance().HandleWarning(
                        this, LocalizedStrings.GetString("EditFeatureClass.EmptyName"));
                tabControl1.SelectedIndex = 0;
                this.EditName.Focus();
                return false;
            }

            if (!_feature.IsCreated && NameValidatingError.ErrSpecialCharacter == error)
            {
                GMErrorHandler.Instance().HandleError(
                        this, LocalizedStrings.GetString("SchemaEditor.InvalidCharacters"));
                tabControl1.SelectedIndex = 0;
                this.EditName.Focus();
                return false;
            }

            // Every sibling in the parent is compared by exact, case-sensitive name, excluding the
            // edited class itself.
            foreach (Item i in _feature.Parent.Children)
            {
                FeatureClass item = (FeatureClass)i;
                if (!item.Equals(_feature) && item.Name.Equals(this.EditName.Text))
                {
                    GMErrorHandler.Instance().HandleWarning(
                           this, LocalizedStrings.GetString("EditFeatureClass.ConflictName"));
                    tabControl1.SelectedIndex = 0;
                    this.EditName.Focus();
                    return false;
                }
            }

            if (!_feature.IsCreated && NameValidatingError.ErrTooLong == error)
            {
                string message = LocalizedStrings.GetString("SchemaElement.NameTooLong");
                // The current length in these messages is that of the trimmed text.
                message = message.Replace("$(MAXVALUE)", "" + FeatureClass.LOGICAL_MAX_NAME);
                // The maximum and current lengths replace the $(MAXVALUE) and $(CURRENTVALUE)
                // placeholders in the localized message.
                message = message.Replace("$(CURRENTVALUE)", "" + EditName.Text.Trim().Length);
                GMErrorHandler.Instance().HandleWarning(this, message);
                tabControl1.SelectedIndex = 0;
                this.EditName.Focus();
                return false;
            }

            bool changed = !_feature.Description.Equals(EditDescription.Text);
            // This is equivalent to "not created, or description changed". An already created
            // class whose long description is unchanged therefore passes.
            if (DescValidatingError.ErrTooLong == _feature.ValidateDesc(EditDescription.Text) && (!_feature.IsCreated || (_feature.IsCreated && changed != false)))
            {
                string message = LocalizedStrings.GetString("SchemaElement.DescTooLong");
                message = message.Replace("$(MAXVALUE)", "" + Item.MAX_DESC_LEN);
                message = message.Replace("$(CURRENTVALUE)", "" + EditDescription.Text.Trim().Length);
                GMErrorHandler.Instance().HandleWarning(this, message);
                tabControl1.SelectedIndex = 0;
                this.EditDescription.Focus();
                return false;
            }

            // check circular dependency here
            string BaseClass = this.GetBaseClassQualifiedName();
            if (BaseClass != "")
            {
                // The candidate base class is set on the feature only so that IsCircularDependency
                // can examine the whole data store, and it is restored on both outcomes. An empty
                // selection skips the check.
                string baseClassNameBackup = _feature.BaseClass;
                _feature.BaseClass = BaseClass;
                if (Schema.IsCircularDependency((DataStore)_feature.Parent.Parent))
                {
                    _feature.BaseClass = baseClassNameBackup;
                    GMErrorHandler.Instance().HandleWarning(
                        this,
                        LocalizedStrings.GetString("EditFeatureClass.InheritanceCircularDependency").Replace(
                            "$(ClassName)",
                            BaseClass));
                    tabControl1.SelectedIndex = 0;
                    this.ComboBaseClass.Focus();
                    return false;
                }

                // rollback modification
                _feature.BaseClass = baseClassNameBackup;
            }

            // The table name is checked only when a physical change is pending and the trimmed
            // name is non-empty, and a failure switches to the physical tab (index 1).
            if (IsPhysicalMappingChanged && textBoxTableName.Text.Trim().Length > 0)
            {
                error = _feature.ValidatePhysicalElementName(textBoxTableName.Text);
                if (NameValidatingError.ErrTooLong == error)
                {
                    string message = LocalizedStrings.GetString("PhysicalMappingElement.FeatureClass.NameTooLong");
                    message = message.Replace("$(MAXVALUE)", "" + _feature.PHYSICAL_MAX_NAME);
                    message = message.Replace("$(CURRENTVALUE)", "" + textBoxTableName.Text.Trim().Length);
                    message = message.Replace("$(ELEMENT)", "" + EditName.Text);
                    GMErrorHandler.Instance().HandleWarning(this, message);
                    tabControl1.SelectedIndex = 1;
                    this.textBoxTableName.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the class type from ComboType's selected value, which comes from the "value"
        /// column of ClassTypeTable.
        /// </summary>
        private Autodesk.Gis.Fdo.Schema.ClassType Type()
        {
            if (null != ComboType.SelectedValue)
            {
                return (Autodesk.Gis.Fdo.Schema.ClassType)ComboType.SelectedValue;
            }
            // With nothing selected, the type falls back to ClassType_Class.
            return Autodesk.Gis.Fdo.Schema.ClassType.ClassType_Class;
        }

        /// <summary>
        /// Returns the selected "schema.class" value, or "" when nothing is selected.
        /// CheckValidated treats "" as "no base class".
        /// </summary>
        private string GetBaseClassQualifiedName()
        {
            if (ComboBaseClass.SelectedValue != null)
            {
                return (string)ComboBaseClass.SelectedValue;
            }

            return "";
        }

        /// <summary>
        /// Reads constraints from a view whose top-level nodes are the constraints and whose
        /// children are properties. Checked property names become one list per constraint, and
        /// constraints with nothing checked are left out.
        /// </summary>
        private List<List<String>> GetConstraintFromTree(System.Windows.Forms.TreeView view)
        {
            List<List<String>> constr = new List<List<String>>();

            foreach (System.Windows.Forms.TreeNode cNode in view.Nodes)
            {
                List<String> cName = new List<string>();
                foreach (System.Windows.Forms.TreeNode pNode in cNode.Nodes)
                {
                    if (pNode.Checked)
                        cName.Add(pNode.Name);
                }

                if (cName.Count > 0)
                    constr.Add(cName);
            }

            return constr;		
        }

        private List<List<String>> GetConstraints()
        {
            // The checks currently shown are saved before the store is read. lastEditConstraint
            // stays the constraint shown, so checks made afterwards are written back on the next
            // navigation.
            SyncConstraint(this.comboBoxConstraints.Text);
            // Each stored constraint becomes the list of its checked property names, in node
            // order, and a constraint with no checked property is dropped. Three constraints where
            // one has nothing checked give two lists.
            List<List<String>> constr = new List<List<String>>();
            foreach (System.Windows.Forms.TreeNode cNode in this.constraintTreeNode.Nodes)
            {
                List<String> cName = new List<string>();
                foreach (System.Windows.Forms.TreeNode pNode in cNode.Nodes)
                {
                    if (pNode.Checked)
                        cName.Add(pNode.Name);
                }

                if (cName.Count > 0)
                    constr.Add(cName);
            }

            return constr;
        }

        /// <summary>
        /// Tree order is the identifier order, which is why button1 and button2 move nodes instead
        /// of only checking them.
        /// </summary>
        private List<String> GetIdentifierFromTree(System.Windows.Forms.TreeView view)
        {
            List<String> identify = new List<String>();
            foreach (System.Windows.Forms.TreeNode node in view.Nodes)
            {
                if (node.Checked)
                {
                    identify.Add(node.Name);
                }
            }

            return identify;
        }

        /// <summary>
        /// Logical tab OK button, wired to btnCommit.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            this.Commit();
        }

        /// <summary>
        /// Logical tab cancel button, wired to btnRollback.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            this.Cancel();
        }

        /// <summary>
        /// Each logical edit handler marks a logical change and passes on the current physical flag
        /// unchanged.
        /// </summary>
        private void EditName_TextChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);            
        }

        private void EditDescription_TextChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        /// <summary>
        /// After a type change, the base-class list is rebuilt with only classes of the new type.
        /// The feature's stored base class, prefixed with its schema name, is reselected when it is
        /// still listed.
        /// </summary>
        private void ComboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
            
            Autodesk.Gis.Fdo.Schema.ClassType type = (Autodesk.Gis.Fdo.Schema.ClassType)ComboType.SelectedValue;

            AddAllClassAndSelect(_feature.Parent.Parent, _feature, type, _feature.Parent.Name + "." + _feature.BaseClass);
        }

        private void ComboBaseClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        private void RadioAbstractYes_CheckedChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        private void RadioAbstractNo_CheckedChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);           
        }

        private void ListIdentify_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        /// <summary>
        /// Moves the selected identifier node up one place. For example, a node at index 2 goes to
        /// index 1. The first node and an empty selection do nothing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (identifier.SelectedNode != null)
            {
                int index = identifier.SelectedNode.Index;
                if (index > 0 && index < identifier.Nodes.Count)
                {
                    System.Windows.Forms.TreeNode node = identifier.SelectedNode;
                    identifier.Nodes.Remove(node);
                    identifier.Nodes.Insert(index - 1, node);
                    identifier.SelectedNode = node;
                    identifier.Focus();
                    SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
                }
            }
        }

        /// <summary>
        /// Moves the selected identifier node down one place. The last node does nothing.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (identifier.SelectedNode != null)
            {
                int index = identifier.SelectedNode.Index;
                if (index >= 0 && index < identifier.Nodes.Count - 1)
                {
                    System.Windows.Forms.TreeNode node = identifier.SelectedNode;
                    identifier.Nodes.Remove(node);
                    identifier.Nodes.Insert(index + 1, node);
                    identifier.SelectedNode = node;
                    identifier.Focus();
                    SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
                }
            }
        }

        private void ListConstraint_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        /// <summary>
        /// Moves a property node within the constraint view, which changes the order in which that
        /// constraint's names are read once SyncConstraint copies the view back to the store.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (constraint.SelectedNode != null)
            {
                int index = constraint.SelectedNode.Index;
                if (index > 0 && index < constraint.Nodes.Count)
                {
                    System.Windows.Forms.TreeNode node = constraint.SelectedNode;
                    constraint.Nodes.Remove(node);
                    constraint.Nodes.Insert(index - 1, node);
                    constraint.SelectedNode = node;
                    constraint.Focus();
                    SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
                }
            }
        }

        /// <summary>
        /// Same as button3_Click but moves the node down. The last node does nothing.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (constraint.SelectedNode != null)
            {
                int index = constraint.SelectedNode.Index;
                if (index >= 0 && index < constraint.Nodes.Count - 1)
                {
                    System.Windows.Forms.TreeNode node = constraint.SelectedNode;
                    constraint.Nodes.Remove(node);
                    constraint.Nodes.Insert(index + 1, node);
                    constraint.SelectedNode = node;
                    constraint.Focus();
                    SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
                }
            }
        }

        /// <summary>
        /// Cancelling the check keeps the identifier tree read-only for created classes and for
        /// providers without schema modification, while its Enabled state stays untouched.
        /// </summary>
        private void identifier_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (_feature.IsCreated || !SchemaEditorForm.ProviderCapabilities.SupportsSchemaModification)
                e.Cancel = true;
        }

        private void identifier_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        /// <summary>
        /// Constraint checks are also refused when composite unique value constraints are not
        /// supported.
        /// </summary>
        private void constraint_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (_feature.IsCreated || !SchemaEditorForm.ProviderCapabilities.SupportsCompositeUniqueValueConstraints ||!SchemaEditorForm.ProviderCapabilities.SupportsSchemaModification)
                e.Cancel = true;
        }

        private void constraint_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        /// <summary>
        /// Adds a constraint with the localized prefix plus constraintCount as its name and every
        /// data property unchecked. It goes into both the store and the combo.
        /// </summary>
        private void buttonNewConstraint_Click(object sender, EventArgs e)
        {
            string constrName = LocalizedStrings.GetString("EditFeatureClass.ConstraintDefaultPrefix") + this.constraintCount;
            this.constraintCount++;
            System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(constrName);
            node.Name = constrName;
            foreach (Item value in _feature.Children)
            {
                Property p = (Property)value;
                if (p.PropertyType == Autodesk.Gis.Fdo.Schema.PropertyType.Pt_DataProperty)
                {
                    System.Windows.Forms.TreeNode pNode = new System.Windows.Forms.TreeNode(p.Name);
                    pNode.Name = p.Name;
                    pNode.Checked = false;
                    node.Nodes.Add(pNode);
                }
            }
            this.constraintTreeNode.Nodes.Add(node);
            this.comboBoxConstraints.Items.Add(constrName);
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);

            // Selecting the new entry raises comboBoxConstraints_SelectedIndexChanged, which saves
            // the constraint that was shown and loads the new one.
            this.comboBoxConstraints.SelectedIndex = this.comboBoxConstraints.Items.IndexOf(constrName);

            this.buttonDeleteConstraint.Enabled = this.comboBoxConstraints.Items.Count > 0;
        }

        private void comboBoxConstraints_SelectedIndexChanged(object sender, EventArgs e)
        {
            NavigateToConstraint(this.comboBoxConstraints.Text);
        }

        /// <summary>
        /// Removes the selected constraint from the combo and from the store, including every store
        /// node with that name. It then clears the view and selects a neighbour.
        /// </summary>
        private void buttonDeleteConstraint_Click(object sender, EventArgs e)
        {
            int i = this.comboBoxConstraints.SelectedIndex;

            if (i >= 0 && i < this.comboBoxConstraints.Items.Count)
            {
                string constrName = this.comboBoxConstraints.Text;
                this.comboBoxConstraints.Items.RemoveAt(i);
                SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
                System.Windows.Forms.TreeNode[] matches = constraintTreeNode.Nodes.Find(constrName, false);

                foreach (System.Windows.Forms.TreeNode m in matches)
                {
                    constraintTreeNode.Nodes.Remove(m);
                }
                this.constraint.Nodes.Clear();
                // Reset so that the next navigation does not write the emptied view back into a
                // stored constraint.
                lastEditConstraint = "";
                
                this.buttonDeleteConstraint.Enabled = this.comboBoxConstraints.Items.Count > 0;

                if (this.comboBoxConstraints.Items.Count > 0)
                {
                    // The old index is clamped to the new end. Deleting index 2 of three entries
                    // leaves two, so index 1 is selected.
                    if (i > this.comboBoxConstraints.Items.Count - 1)
                        i = this.comboBoxConstraints.Items.Count - 1;

                    this.comboBoxConstraints.SelectedIndex = i;
                }
            }
        }

        private void tableLayoutPanel4_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Each keystroke in the table name box is written into the local settings and may flag a
        /// physical change.
        /// </summary>
        private void textBoxTableName_TextChanged(object sender, EventArgs e)
        {
            SaveAndCheckPhysicalIsChanged();
        }

        /// <summary>
        /// Keeps the two accept buttons in step when the tab changes. On the physical tab,
        /// AcceptButton is buttonPhysicalOK and takes btnCommit's state. On the logical tab,
        /// btnCommit takes buttonPhysicalOK's state.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 1)
            {
                bool enable = this.btnCommit.Enabled;
                this.AcceptButton.Enabled = enable;
            }
            else
            {
                bool enable = this.buttonPhysicalOK.Enabled;
                this.AcceptButton.Enabled = enable;
            }
        }

        /// <summary>
        /// Physical tab OK and cancel buttons use the same Commit and Cancel as the logical tab.
        /// </summary>
        private void buttonPhysicalOK_Click(object sender, EventArgs e)
        {
            this.Commit();
        }

        private void buttonPhysicalCancel_Click(object sender, EventArgs e)
        {
            this.Cancel();
        }

        /// <summary>
        /// A grid edit goes through the same path as the table name box, so the box's text is also
        /// written into the settings.
        /// </summary>
        private void propertyGridClassPhysical_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            SaveAndCheckPhysicalIsChanged();
        }

        /// <summary>
        /// These handlers mark a logical change, though setControlStatus keeps the radios disabled
        /// and they are changed only while loading.
        /// </summary>
        private void radioYesLocking_CheckedChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        private void radioYesLongTrans_CheckedChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        private void radioNoButton_CheckedChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        private void radioNoLongTrans_CheckedChanged(object sender, EventArgs e)
        {
            SetLogicalOrPhysicalChanged(true, IsPhysicalMappingChanged);
        }

        /// <summary>
        /// Replaces the local settings with the default object, shows its table name for Oracle,
        /// MySQL or SQL Server, and rebinds the grid. The final SaveAndCheckPhysicalIsChanged marks
        /// the change even when the table name text did not change and so raised no TextChanged.
        /// </summary>
        private void buttonSetAllToDefault_Click(object sender, EventArgs e)
        {
            _localClassPhysicalSettings = ClassPhysicalSettings.GetDefaultClassPhysicalSettings();

            switch (SchemaEditorForm.ProviderType)
            {
                case SchemaEditorForm.FdoProviderType.Oracle:
                    this.textBoxTableName.Text = ((ClassPhysicalSettings4Oracle)_localClassPhysicalSettings).TableName;
                    break;
                case SchemaEditorForm.FdoProviderType.MySql:
                    this.textBoxTableName.Text = ((ClassPhysicalSettings4MySql)_localClassPhysicalSettings).TableName;
                    break;
                case SchemaEditorForm.FdoProviderType.SqlServer:
                    this.textBoxTableName.Text = ((ClassPhysicalSettings4SqlServer)_localClassPhysicalSettings).TableName;
                    break;
                default:
                    break;
            }

            this.propertyGridClassPhysical.SelectedObject = _localClassPhysicalSettings;
            
            SaveAndCheckPhysicalIsChanged();
        }

        #endregion

    }
}
