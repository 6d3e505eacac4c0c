/*
 * Shows a data source's schema classes in a checkable details list, lets the user add the checked
 * classes to the map, and lets the user pick a coordinate system for each row. The constructor
 * builds the designer controls, puts a ListViewEx where the placeholder panel was, and prepares a
 * hidden drop-down; the columns are added on Load. A mouse-up on an editable cell fills that
 * drop-down, embeds it in the cell and opens it. Selection changes are written back to the cell,
 * and Leave, Return or Escape take the drop-down out again. _iColHit and _iRowHit hold the cell
 * being edited, with -1 meaning none, and SetPlugin and the refresh button both reload through
 * RefreshAll.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
    public partial class GenericBrowseSchemaControl : UserControl
    {
        #region Private - Constructors

        public GenericBrowseSchemaControl()
        {
            // member variables
            _plugin = null;
            _comboBox = null;
            // -1 in both indices means no cell currently hosts the drop-down.
            // comboBox_SelectedValueChanged and listViewSchema_MouseUp test for it.
            _iColHit = _iRowHit = -1;
            _strMapCoordSystem = String.Empty;
            //
            bool fConstructed = false;
            try
            {
                // Initialize string literals
                _strCsUnknown = ToolsRes.ResourceMgr.Instance.GetString("Generic.BrowseSchema.CoordinateSystem.Unknown");
                // Both strings are loaded before any UI exists, because LoadColumnComboBox,
                // SaveColumnComboBox and RefreshAll compare against them or display them.
                _strCsOther = ToolsRes.ResourceMgr.Instance.GetString("Generic.BrowseSchema.CoordinateSystem.Other");
                // Initialize the Designer for this user control
                InitializeComponent();
                // Create and init all new member controls
                _fcToOriginalMentorCSName = new Hashtable();
                // We added a new control to the control collection (after the ctor call), and therefore must call SuspendLayout/ResumeLayout to ensure correct positioning of controls
                SuspendLayout();
                // construct list view schema control and add it to the control collection
                if (CreateSchemaListView())
                {
                    // CreateSchemaListView needs panelListViewLocation from InitializeComponent,
                    // so this step must come after it. The list view is added only if that method
                    // succeeds.
                    Controls.Add(listViewSchema);
                    // Puts the custom panel straight after the list view in tab order.
                    panelCustom.TabIndex = listViewSchema.TabIndex + 1;
                }
                
                
                //
                // Non-user visible controls/overlays/events
                //
                // Combo box derived from the managed COMBOBOX class - does not throw input keys (e.g. trapping the <Enter> key)
                _comboBox = new ComboBoxInputKey();
                _comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                _comboBox.FormattingEnabled = true;
                _comboBox.Location = new Point(1, 1);
                _comboBox.Name = "comboBoxBrowseSchema";
                _comboBox.Size = new Size(45, 21);
                _comboBox.TabIndex = 10;
                // The combo box starts hidden and unparented. AddComboBoxToCell embeds it in a
                // cell only when an editable cell is clicked.
                _comboBox.Visible = false;
                // event handlers
                Load += GenericBrowseSchemaControl_Load;
                Layout += GenericBrowseSchemaControl_Layout;
                //
                listViewSchema.ItemChecked += listViewSchema_ItemChecked;
                listViewSchema.MouseUp += listViewSchema_MouseUp;
                //
                // Done with layout work
                //
                ResumeLayout();
                // Reached only if every step above succeeded. Otherwise the finally block disposes
                // the partly built control before the exception propagates.
                fConstructed = true;
            }
            finally
            {
                if (!fConstructed)
                {
                    base.Dispose(true);
                }
            }
        }

        #endregion

        #region Private - IDisposable support

        /// <summary>
        /// Disposes the designer container, which also holds imageListSchema because that list was
        /// created with the container.
        /// </summary>
        private void DisposeComponents()
        {
            // Need to dispose of the controls
            if (components != null)
            {
                components.Dispose();
            }
        }

        protected void InitializeComponent()
        {
            // initialize the control and add it to the controls collection
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericBrowseSchemaControl));
            this.labelAddDataHelp = new System.Windows.Forms.Label();
            this.buttonAddToMap = new System.Windows.Forms.Button();
            this.imageListSchema = new System.Windows.Forms.ImageList(this.components);
            this.buttonRefreshSchema = new System.Windows.Forms.Button();
            this.labelMapCSValue = new System.Windows.Forms.Label();
            this.panelListViewLocation = new System.Windows.Forms.Panel();
            this.groupBoxMapCS = new System.Windows.Forms.GroupBox();
            this.panelCustom = new System.Windows.Forms.Panel();
            this.groupBoxMapCS.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelAddDataHelp
            // 
            resources.ApplyResources(this.labelAddDataHelp, "labelAddDataHelp");
            this.labelAddDataHelp.Name = "labelAddDataHelp";
            // 
            // buttonAddToMap
            // 
            resources.ApplyResources(this.buttonAddToMap, "buttonAddToMap");
            this.buttonAddToMap.Name = "buttonAddToMap";
            this.buttonAddToMap.UseVisualStyleBackColor = true;
            this.buttonAddToMap.Click += new System.EventHandler(this.buttonAddToMap_Click);
            // 
            // imageListSchema
            // 
            this.imageListSchema.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSchema.ImageStream")));
            this.imageListSchema.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSchema.Images.SetKeyName(0, "class_used_none");
            this.imageListSchema.Images.SetKeyName(1, "class_used_one");
            this.imageListSchema.Images.SetKeyName(2, "class_used_multi");
            // 
            // buttonRefreshSchema
            // 
            resources.ApplyResources(this.buttonRefreshSchema, "buttonRefreshSchema");
            this.buttonRefreshSchema.Name = "buttonRefreshSchema";
            this.buttonRefreshSchema.UseVisualStyleBackColor = true;
            this.buttonRefreshSchema.Click += new System.EventHandler(this.buttonRefreshSchema_Click);
            // 
            // labelMapCSValue
            // 
            this.labelMapCSValue.AutoEllipsis = true;
            resources.ApplyResources(this.labelMapCSValue, "labelMapCSValue");
            this.labelMapCSValue.Name = "labelMapCSValue";
            // 
            // panelListViewLocation
            // 
            resources.ApplyResources(this.panelListViewLocation, "panelListViewLocation");
            this.panelListViewLocation.Name = "panelListViewLocation";
            // 
            // groupBoxMapCS
            // 
            resources.ApplyResources(this.groupBoxMapCS, "groupBoxMapCS");
            this.groupBoxMapCS.Controls.Add(this.labelMapCSValue);
            this.groupBoxMapCS.Name = "groupBoxMapCS";
            this.groupBoxMapCS.TabStop = false;
            // 
            // panelCustom
            // 
            resources.ApplyResources(this.panelCustom, "panelCustom");
            this.panelCustom.Name = "panelCustom";
            // 
            // GenericBrowseSchemaControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelCustom);
            this.Controls.Add(this.groupBoxMapCS);
            this.Controls.Add(this.buttonAddToMap);
            this.Controls.Add(this.panelListViewLocation);
            this.Controls.Add(this.buttonRefreshSchema);
            this.Controls.Add(this.labelAddDataHelp);
            this.Name = "GenericBrowseSchemaControl";
            this.groupBoxMapCS.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
           #endregion

        #region Public - Methods & Properties
        
        /// <summary>
        /// Null is rejected: it asserts in debug builds and then throws ArgumentNullException. A
        /// valid plugin is stored and the whole view is reloaded at once.
        /// </summary>
        public void SetPlugin(IDataConnectPlugin plugin)
        {
            if (null == plugin)
            {
                Debug.Assert(false, "SetPlugin() called with null argument!");
                throw new ArgumentNullException();
            }
            _plugin = plugin;

            // Refresh UI - Populates schema treeview based on current plug-in & connection
            RefreshAll();
        }

        /// <summary>
        /// The default shows any schema whose pointer is non-null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool IsSchemaVisible(void* pSchema)
        {
            return (null != pSchema);
        }

        /// <summary>
        /// These virtual flags let a derived control change filtering and layout. By default only
        /// feature classes are wanted, identity is not required, and the coordinate-system column
        /// is shown.
        /// </summary>
        public virtual bool FeatureClassesOnly
        {
            get
            {
                return true;
            }
        }

        public virtual bool ClassesWithIdentityOnly
        {
            get
            {
                return false;
            }
        }

        public virtual bool CoordinateSystemColumnVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return true;
            }
        }

        #endregion

        #region Protected - Virtual methods

        /// <summary>
        /// Called from the Load handler, so the CoordinateSystemColumnVisible override in effect at
        /// that time decides whether there are one or two columns. The coordinate-system column is
        /// always second, index 1, and the index checks below depend on that.
        /// </summary>
        protected virtual System.Windows.Forms.ColumnHeader[] GetSchemaListViewColumns()
        {
            ColumnHeader[] rgColHeader;
            ColumnHeader colSchema, colCoordSys;
            colSchema = new ColumnHeader();
            colSchema.Text = ToolsRes.ResourceMgr.Instance.GetString("Generic.BrowseSchema.ColumnHeader.Schema");
            colSchema.Width = 200;
            //
            if (CoordinateSystemColumnVisible)
            {
                colCoordSys = new ColumnHeader();
                colCoordSys.Text = ToolsRes.ResourceMgr.Instance.GetString("Generic.BrowseSchema.Column.CoordinateSystem");
                colCoordSys.Width = 160;
                rgColHeader = new ColumnHeader[2] { colSchema, colCoordSys };
            }
            else
            {
                rgColHeader = new ColumnHeader[1] { colSchema };
            }
            return rgColHeader;
        }

        /// <summary>
        /// Hook for derived controls to add column values to a row. The base adds nothing.
        /// </summary>
        protected virtual void AddSubItems(ListViewItem item)
        {
            // Fill in Items Columns, e.g. adding "WKT" or "EPSG codes" as top level items
        }

        /// <summary>
        /// The Add button is enabled once one or more rows are checked. With zero checked it is
        /// disabled.
        /// </summary>
        protected virtual void OnAddButtonUpdateState()
        {
            int cCheckedItems = listViewSchema.CheckedItems.Count;
            buttonAddToMap.Enabled = (cCheckedItems > 0);
        }

        protected virtual void OnAddButtonClicked()
        {
            AddClassesToMap();
        }

        /// <summary>
        /// Only column 1, the coordinate-system column, gets a drop-down editor. With that column
        /// hidden, or for the -1 "no column hit" value, this returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool IsColumnComboBoxEditable(int iCol)
        {
            //
            // based on column hit, decide whether a combo box should be loaded to make for easier editing
            //
            if (CoordinateSystemColumnVisible)
            {
                return (1 == iCol) ? true : false;
            }
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual bool IsColumnCoordinateSystemComboBox(int iCol)
        {
            if (CoordinateSystemColumnVisible)
            {
                return (1 == iCol) ? true : false;
            }
            return false;
        }

        /// <summary>
        /// Fills the drop-down for cell (iCol, iRow). Out-of-range indices, or a row with fewer
        /// subitems than iCol, leave it untouched. For the coordinate-system column the list is:
        /// the cell's current text (or the Unknown string if the cell is empty), then the map's
        /// coordinate system if one is known, then Other. For example, an empty cell with no map
        /// coordinate system gives two entries, Unknown and Other.
        /// </summary>
        protected virtual void LoadColumnComboBox(ComboBox comboBox, int iCol, int iRow)
        {
            //
            // based on column and row indices, load the combo box with the correct UI items
            //
            if (iRow < 0 || iRow >= listViewSchema.Items.Count)
            {
                return;
            }
            if (iCol < 0 || iCol >= listViewSchema.Columns.Count)
            {
                return;
            }
            //
            ListViewItem item = listViewSchema.Items[iRow];
            if (iCol < item.SubItems.Count)
            {
                comboBox.BeginUpdate();
                comboBox.Items.Clear();
                if (IsColumnCoordinateSystemComboBox(iCol))
                {
                    string strItemHit;
                    strItemHit = item.SubItems[iCol].Text;
                    if (strItemHit.Length > 0)
                    {
                        comboBox.Items.Add(strItemHit);
                    }
                    else
                    {
                        comboBox.Items.Add(_strCsUnknown);
                    }
                    if (_strMapCoordSystem.Length > 0)
                    {
                        comboBox.Items.Add(_strMapCoordSystem);
                    }
                    comboBox.Items.Add(_strCsOther);
                    // Sets the text to the raw cell text, which may be empty, not to the Unknown
                    // placeholder that was added.
                    comboBox.Text = strItemHit;
                }
                else
                {
                    comboBox.Text = item.SubItems[iCol].Text;
                }
                // BeginUpdate/EndUpdate suppress repainting while the items are replaced.
                comboBox.EndUpdate();
            }
        }

        /// <summary>
        /// Writes the drop-down's selection into cell (iCol, iRow) with the same bounds checks as
        /// LoadColumnComboBox. With no selection (SelectedIndex -1) the cell is set to an empty
        /// string.
        /// </summary>
        protected virtual void SaveColumnComboBox(ComboBox comboBox, int iCol, int iRow)
        {
            //
            // based on combo box selected item and column and row indices, save data into correct UI and internal item...
            //
            if (iRow < 0 || iRow >= listViewSchema.Items.Count)
            {
                return;
            }
            if (iCol < 0 || iCol >= listViewSchema.Columns.Count)
            {
                return;
            }
            //
            ListViewItem item = listViewSchema.Items[iRow];
            if (iCol < item.SubItems.Count)
            {
                string strItemHit = string.Empty;
                // SelectedItem is read only when an item is selected, so ToString is never called
                // on a null item.
                if (-1 != comboBox.SelectedIndex)
                {
                    strItemHit = comboBox.SelectedItem.ToString();
                }
                //
                if (IsColumnCoordinateSystemComboBox(iCol))
                {
                    //
                    // Coordinate System column
                    if ((strItemHit != _strCsUnknown)
                      && (0 == string.Compare(strItemHit, _strCsOther)))
                    {
                        // Show the CS dialog prompt
                        string strCS = CoordSysUtils.ShowCsCoordSystemDialog();
                        // If the dialog returns null, nothing is written and the cell keeps its
                        // previous value.
                        if (null == strCS)
                        {
                            // User cancelled CS dialog, do nothing
                            return;
                        }
                        //
                        // User picked a CS
                        // Add it and update the value...
                        strItemHit = strCS;
                        // Rebuilds the list with the picked system first, then the map's system if
                        // known and not the Unknown text, then Other. This way the new choice can
                        // be selected again.
                        comboBox.Items.Clear();
                        comboBox.Items.Add(strCS);
                        if (_strMapCoordSystem.Length > 0 && (_strMapCoordSystem != _strCsUnknown))
                        {
                            comboBox.Items.Add(_strMapCoordSystem);
                        }
                        comboBox.Items.Add(_strCsOther);
                        //
                        comboBox.Text = strCS;
                    }
                }
                // For non-coordinate columns, and for every choice except a cancelled Other, the
                // cell ends up showing the selected text.
                item.SubItems[iCol].Text = strItemHit;
            }
        }
        
        /// <summary>
        /// Clears the cached per-class coordinate-system names and repopulates the schema browser.
        /// It then reads the map's current coordinate system, which LoadColumnComboBox offers later
        /// as a choice.
        /// </summary>
        protected virtual void RefreshAll()
        {
            _fcToOriginalMentorCSName.Clear();
            
            RefreshSchemaBrowser();

            string strCs = DataConnectUtils.GetMapCurrentCoordinateSystem();
            // Record it in case we need it later
            _strMapCoordSystem = strCs;
            // An empty map coordinate system shows the Unknown text in the label.
            // _strMapCoordSystem stays empty, so the drop-downs leave that entry out.
            if (strCs.Length > 0)
            {
                labelMapCSValue.Text = _strMapCoordSystem;
            }
            else
            {
                labelMapCSValue.Text = _strCsUnknown;
            }
        }
        #endregion

        #region Protected - Schema ListView methods
        /// <summary>
        /// Idempotent: an existing list view returns true straight away. If the placeholder panel
        /// does not exist yet (before InitializeComponent), this returns false and nothing is
        /// built.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool CreateSchemaListView()
        {
            if (null != listViewSchema)
            {
                return true;
            }
            if (null == panelListViewLocation)
            {
                return false;
            }
            //
            listViewSchema = new ListViewEx();
            listViewSchema.AllowColumnReorder = false;
            // Copies the placeholder's anchor, location, size and tab index, so the list view
            // takes the designer-laid-out slot. The placeholder is then hidden.
            listViewSchema.Anchor = panelListViewLocation.Anchor;
            listViewSchema.CheckBoxes = true;
            listViewSchema.FullRowSelect = true;
            listViewSchema.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listViewSchema.Location = panelListViewLocation.Location;
            listViewSchema.Name = "listViewSchema";
            listViewSchema.ShowItemToolTips = true;
            listViewSchema.Size = panelListViewLocation.Size;
            listViewSchema.SmallImageList = imageListSchema;
            listViewSchema.Sorting = SortOrder.Ascending;
            listViewSchema.TabIndex = panelListViewLocation.TabIndex;
            listViewSchema.UseCompatibleStateImageBehavior = false;
            listViewSchema.View = System.Windows.Forms.View.Details;
            // location placeholder control...
            panelListViewLocation.Visible = false;
            return true;
        }
        
        /// <summary>
        /// Embeds the drop-down in a valid cell and hooks its value, leave and key events. It then
        /// shows, raises and focuses it. A combo box already embedded is left as it is, so handlers
        /// are never attached twice.
        /// </summary>
        protected void AddComboBoxToCell(ComboBox comboBox, int iCol, int iRow)
        {
            // verify combo box and column <iCol, iRow>
            if (iRow < 0 || iRow >= listViewSchema.Items.Count)
            {
                // item index out of bounds
                return;
            }
            if (iCol < 0 || iCol >= listViewSchema.Columns.Count)
            {
                // row column  out of bounds
                return;
            }
            //
            ListViewEx listViewSchemaEx = (ListViewEx)listViewSchema;
            if (listViewSchemaEx.ContainsEmbeddedControl(comboBox))
            {
                // already belongs to list view...
                return;
            }
            //
            listViewSchemaEx.AddEmbeddedControl(comboBox, iCol, iRow);
            comboBox.SelectedValueChanged += comboBox_SelectedValueChanged;
            comboBox.Leave += comboBox_Leave;
            comboBox.KeyPress += comboBox_KeyPress;
            //
            comboBox.Visible = true;
            comboBox.BringToFront();
            comboBox.Focus();
        }
        
        /// <summary>
        /// Undoes AddComboBoxToCell: it hides the combo box, detaches the same three handlers and
        /// removes it from the list view. It then resets both hit indices to -1 and returns focus
        /// to the list. A null combo box, or one that is not embedded, is ignored.
        /// </summary>
        protected void RemoveComboBoxFromCell(ComboBox comboBox)
        {
            if (null == comboBox)
            {
                return;     // combo box null, nothing to do...
            }
            ListViewEx listViewSchemaEx = (ListViewEx)listViewSchema;
            // verify combo box and column <iCol, iRow>
            if (!listViewSchemaEx.ContainsEmbeddedControl(comboBox))
            {
                return;     // combo doesn't belong to list view - do nothing...
            }

            comboBox.Visible = false;
            comboBox.SelectedValueChanged -= comboBox_SelectedValueChanged;
            comboBox.Leave -= comboBox_Leave;
            comboBox.KeyPress -= comboBox_KeyPress;

            listViewSchemaEx.RemoveEmbeddedControl(comboBox);
            // With the indices reset, a later SelectedValueChanged, such as one raised while the
            // list is refilled, does not save into a cell.
            _iRowHit = _iColHit = -1;
            listViewSchemaEx.Focus();
        }

        #endregion

        #region Protected - Event Handlers

        /// <summary>
        /// Columns are added here instead of in the constructor, so virtual column settings are
        /// read once the control is loaded.
        /// </summary>
        protected void GenericBrowseSchemaControl_Load(object sender, EventArgs e)
        {
            if (null != listViewSchema)
            {
                listViewSchema.Columns.AddRange(GetSchemaListViewColumns());
            }
        }

        protected void GenericBrowseSchemaControl_Layout(object sender, LayoutEventArgs e)
        {
        }
        
        protected void buttonAddToMap_Click(object sender, EventArgs e)
        {
            OnAddButtonClicked();
        }

        protected void buttonRefreshSchema_Click(object sender, EventArgs e)
        {
            RefreshAll();
        }
        
        protected void listViewSchema_ItemChecked(object __unnamed000, ItemCheckedEventArgs e)
        {
            OnAddButtonUpdateState();
        }

        /// <summary>
        /// Any open editor is closed first, and the hit indices are cleared. The item under the
        /// mouse is then found, and a drop-down is opened only if the click landed in an editable
        /// column.
        /// </summary>
        protected void listViewSchema_MouseUp(object __unnamed000, MouseEventArgs e)
        {
            // Synopsis:
            // verify hit of column
            // possibly change selection and install embedded combo box for coord sys names...
            //
            if (_comboBox != null)
            {
                if ((-1 != _iColHit) && (-1 != _iRowHit))
                {
                    RemoveComboBoxFromCell(_comboBox);
                }
            }
            ListViewEx listViewSchemaEx = (ListViewEx)listViewSchema;
            _iRowHit = _iColHit = -1;
            //
            ListViewItem itemHit;
            // get hit item - return if no selection
            itemHit = listViewSchemaEx.GetItemAt(e.X, e.Y);
            if (null == itemHit)
            {
                // try to hit y but hot point + 10 + 15 for the x (to trap the case clicking on previous icon outside the bound of the item)
                itemHit = listViewSchemaEx.GetItemAt(15 + 10, e.Y);
                if (null == itemHit)
                {
                    return;
                }
            }
            // declare column hit
            int iColHit = -1;
            Rectangle boundsColHit = Rectangle.Empty;
            int iSubItem;
            // Walks the subitems until one's bounds contain the click. If none does, the loop ends
            // at SubItems.Count and iColHit stays -1.
            for (iSubItem = 0; iSubItem < itemHit.SubItems.Count; iSubItem++)
            {
                boundsColHit = listViewSchemaEx.GetSubItemBounds(itemHit, iSubItem);
                if (boundsColHit.Contains(e.X, e.Y))
                {
                    break;
                }
            }
            if (iSubItem < itemHit.SubItems.Count)
            {
                iColHit = iSubItem;
            }

            if (IsColumnComboBoxEditable(iColHit))
            {
                // if user hits combo box column, scroll list view to give full access
                listViewSchemaEx.ScrollRectVisible(boundsColHit);
                _iColHit = iColHit;
                int iRowHit = itemHit.Index;
                _iRowHit = iRowHit;
                // User hit coord-sys column, load it w/ possible CS names & then place the combo box...
                LoadColumnComboBox(_comboBox, _iColHit, iRowHit);
                AddComboBoxToCell(_comboBox, _iColHit, _iRowHit);
                _comboBox.DroppedDown = true;
            }
        }
        
        /// <summary>
        /// Saves only while a cell is being edited, that is while _iColHit is not -1.
        /// </summary>
        protected void comboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            int iColHit = _iColHit;
            if (-1 != iColHit)
            {

                SaveColumnComboBox(_comboBox, iColHit, _iRowHit);
            }
        }

        protected void comboBox_Leave(object sender, EventArgs e)
        {
            RemoveComboBoxFromCell(_comboBox);
        }

        protected void comboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Return saves the current selection and then closes the editor. Escape closes it
            // without saving, although selection changes may already have been written by
            // SelectedValueChanged. ComboBoxInputKey lets both keys reach this handler.
            if ((Char)Keys.Return == e.KeyChar)
            {
                // cache characters typed into combo box....
                SaveColumnComboBox(_comboBox, _iColHit, _iRowHit);
                RemoveComboBoxFromCell(_comboBox);
            }
            else if ((Char)Keys.Escape == e.KeyChar)
            {
                RemoveComboBoxFromCell(_comboBox);
            }
        }

        

        /// <summary>
        /// When disposing, the designer container is released, and base.Dispose(true) runs even if
        /// that throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]  bool fDisposing)
        {
            if (fDisposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        protected static string _msStrEPSGPrefix = "EPSG:";

        #endregion

        #region Protected - Member Variables

        // Controls created in InitializeComponent
        protected System.Windows.Forms.Label labelAddDataHelp;
        /// <summary>
        /// These fields are assigned by InitializeComponent and are protected, so derived controls
        /// can adjust them.
        /// </summary>
        protected System.Windows.Forms.Button buttonAddToMap;
        protected System.Windows.Forms.ImageList imageListSchema;
        protected System.Windows.Forms.Button buttonRefreshSchema;
        protected System.Windows.Forms.Label labelMapCSValue;
        protected System.Windows.Forms.Panel panelListViewLocation;
        protected System.Windows.Forms.GroupBox groupBoxMapCS;
        protected System.Windows.Forms.Panel panelCustom;
        private System.ComponentModel.IContainer components;
        // Schema list view, created in the ctor code
        protected System.Windows.Forms.ListView listViewSchema;
        //
        // create the equivalent for the coordinate system combo box
        //--
        protected IDataConnectPlugin _plugin;
        protected ComboBoxInputKey _comboBox;
        /// <summary>
        /// Cell currently hosting _comboBox. Both are -1 when no cell is being edited.
        /// </summary>
        protected int _iColHit, _iRowHit;
        // CS related data
        protected string _strMapCoordSystem;
        protected string _strCsUnknown;
        protected string _strCsOther;

        /// <summary>
        /// Cleared in RefreshAll each time the schema is reloaded.
        /// </summary>
        protected Hashtable _fcToOriginalMentorCSName;
        #endregion

    }

}
