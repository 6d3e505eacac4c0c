/*
 * Shows the rows of one chosen data source in a virtual-mode grid and keeps the grid's row
 * selection in step with the drawing's selection and highlighting. The data combo box picks a
 * DataName, ShowDataGrid builds the columns and caches row ids in the shared DataStorage, and
 * CellValueNeeded then pulls each cell's value from the RowId at that index, while CellValuePushed
 * writes edits back. m_rdictSelectedRowIndexRowId records which grid rows this form has
 * highlighted, and the selection, filter, sort, export and scroll code all read and rebuild it.
 * Editor selection events select rows and grid selection changes highlight features. The nested
 * Suspend classes detach one handler for the length of a using block, so a change made by code on
 * one side does not loop back through the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices; //Document etc... 
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using Autodesk.Gis.Map.Utilities;

namespace Autodesk.Gis.Map.DataGrid.UI
{
 
 internal partial class GridForm : System.Windows.Forms.UserControl
 {
 
  #region fields
  /// <summary>
  /// The grid runs in virtual mode, set in InitializeComponent, so its cells are filled on demand
  /// by dataGridView_CellValueNeeded rather than stored rows.
  /// </summary>
  private System.Windows.Forms.DataGridView dataGridView;
  private System.Windows.Forms.ToolStripLabel toolStripLabelData;
  /// <summary>
  /// Data picker whose SelectedItem is a DataName; changing it runs
  /// toolStripComboBoxData_SelectionChanged, which loads the grid.
  /// </summary>
  private Autodesk.Gis.Map.DataGrid.UI.DataNameComboBoxTree toolStripComboBoxData;

  private System.Windows.Forms.ToolStripComboBox toolStripComboBox;
  private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
  private System.Windows.Forms.ToolStripButton toolStripButtonZoomTo;
  private System.Windows.Forms.ToolStripButton toolStripButtonScrollTo;
  private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
  private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
  private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
  private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonOptions;
  private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem resetColumnsToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem zoomToToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem promoteToLayerToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem selectNoneToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
  private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;

  private System.Windows.Forms.ToolStripComboBox toolStripComboBoxFind;
  private System.Windows.Forms.ToolStripLabel toolStripLabelFind;
  private System.Windows.Forms.ToolStrip toolStripTop;
  private System.Windows.Forms.ToolStrip toolStripBottom;
  private System.Windows.Forms.ToolStripLabel toolStripLabelRow;
  private System.Windows.Forms.ToolStripTextBox toolStripTextBoxRow;
  private System.Windows.Forms.ToolStripLabel toolStripLabelTotalRows;
  private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
  private System.Windows.Forms.ToolStripLabel toolStripLabelNbSelected;
  /// <summary>
  /// Cell menu returned by dataGridView_CellContextMenuStripNeeded for a right-click on a data
  /// cell; contextMenuDataGridRow is returned for the row header.
  /// </summary>
  private System.Windows.Forms.ContextMenuStrip contextMenuDataGridCell;
  private System.Windows.Forms.ToolStripMenuItem cutCellContexMenuItem;
  private System.Windows.Forms.ToolStripMenuItem copyCellContexMenuItem;
  private System.Windows.Forms.ToolStripMenuItem pasteCellContexMenuItem;
  private System.Windows.Forms.ToolStripMenuItem editCellContexMenuItem;
  private System.Windows.Forms.ToolStripMenuItem helpCellContexMenuItem;
  private System.Windows.Forms.ToolStripMenuItem zoomtoCellContexMenuItem;
  private System.Windows.Forms.ContextMenuStrip contextMenuDataGridRow;
  private System.Windows.Forms.ToolStripMenuItem selectRowContextMenuItem;
  private System.Windows.Forms.ToolStripMenuItem selectAllRowContextMenuItem;
  private System.Windows.Forms.ToolStripMenuItem exportRowContextMenuItem;
  private System.Windows.Forms.ToolStripMenuItem selectNoneRowContextMenuItem;
  private System.Windows.Forms.ToolStripMenuItem zoomToRowContextMenuItem;
  private System.Windows.Forms.ToolStripMenuItem helpRowContextMenuItem;
  private System.Windows.Forms.ToolStripButton toolStripButtonFind;

  private System.ComponentModel.IContainer components;

  /// <summary>
  /// Holds the three find-button images; SetFilterButtonState looks them up by the keys
  /// find_in_columns, add_find_filter and remove_find_filter.
  /// </summary>
  private System.Windows.Forms.ImageList imageListFilter;

  #region PaletteSet

  /// <summary>
  /// Palette set hosting the control; it is only used to switch KeepFocus around the find combo's
  /// drop-down, and each use checks it for null first.
  /// </summary>
  private PaletteSet m_ps;
  #endregion

  #region toolStripComboBoxData
  /// <summary>
  /// Feature source, schema and class names handed to SelectData by ResetForm; ResetDataView sets
  /// all three to null.
  /// </summary>
  private string m_rsFeatureSourceName;
  private string m_rsSchemaName;
  private string m_rsClassTableName;
  /// <summary>
  /// Native database of the document last shown; AcadDocumentBecameCurrent rebuilds the form only
  /// when a different pointer arrives.
  /// </summary>
  private unsafe AcDbDatabase* m_pDatabase;
  #endregion

  #region toolStripComboBoxFind
  /// <summary>
  /// Column chosen in the find combo's list; ApplyFilter needs it together with m_rsFilterValue,
  /// and RemoveFilter empties both.
  /// </summary>
  private string m_rsColumnName;
  private string m_rsFilterValue;
  /// <summary>
  /// Set when a column is picked from the list, so the next Paint of the combo puts the typed
  /// filter text back in place of the column name the pick wrote into the box.
  /// </summary>
  private bool m_bEventTextChangedByDropDown;
  #endregion

  #region toolStripButtonFind
  /// <summary>
  /// States of the find button: kInactive shows the plain find image and a click does nothing,
  /// kCanBeApplied means a click applies the filter, kApplied means a click removes it.
  /// </summary>
  enum FilterState
  {
    kInactive   = 0,
    kCanBeApplied = 1,
    kApplied  = 2
  };
  private FilterState m_currentFilterState;
  #endregion

  #region toolStripComboBoxFind
  /// <summary>
  /// Set by KeyDown when Enter is pressed with the list open, so the matching KeyUp treats that
  /// Enter as confirming a column rather than applying the filter.
  /// </summary>
  private bool m_bComboFindEnterPressedOnDropDown;
  #endregion

  #region datagridview
  /// <summary>
  /// Direction of the current sort; flipped on repeated header clicks and set back to None by
  /// ResetControls.
  /// </summary>
  private SortOrder m_sortOrder;
  private DataGridViewColumn m_pSortedColumn;
  /// <summary>
  /// Index of the row whose feature is currently super-glowed, or -1 when none; lets
  /// SelectionChanged turn off the old glow before glowing the new current row.
  /// </summary>
  private int m_nOldSuperGlowedRowIndex;
  #endregion

  #region Resources
  private System.Resources.ResourceManager m_pResourceManager;
  private System.Globalization.CultureInfo m_pCultureInfo;
  #endregion

  #region DataStorage
  private DataStorage       m_pDataStorage;
  #endregion

  #region AutoCAD Entities Selected
  /// <summary>
  /// Maps grid row index to the RowId of each row this form has highlighted as selected. It can
  /// differ from the grid's SelectedRows while selection events are detached, and code that clears
  /// or re-caches rows clears it too, since old indexes no longer match.
  /// </summary>
  private Dictionary<int, RowId> m_rdictSelectedRowIndexRowId;
  /// <summary>
  /// Editor of the active document, set by ResetForm; SelectRowsFromSelectionSet asks it for the
  /// implied (pickfirst) selection.
  /// </summary>
  public Editor m_editor;
  #endregion

  #region DataStorage Events
  protected unsafe DGEventHandler* m_pEventReactor;
  protected ConnectedEventHandler _mConnectedDelegate;
  protected DisconnectingEventHandler _mDisconnectingDelegate;
  protected DisconnectedEventHandler _mDisconnectedDelegate;
  protected LayerStorageToBeDeletedEventHandler _mLayerStorageToBeDeletedDelegate;
  /// <summary>
  /// DataName whose columns are shown but whose rows were not loaded because FeaturesAvailable
  /// returned false; null once a data name with features is shown.
  /// </summary>
  protected DataName m_idleDataName;
  #endregion

  #endregion

  #region toolStripComboBoxData Code
  /// <summary>
  /// Selects the data name matching the four names. The combo selection and CurrentDataName are
  /// cleared first, so even the item already shown differs from CurrentDataName and gets past the
  /// duplicate-event check in toolStripComboBoxData_SelectionChanged, which forces a reload. A null
  /// lookup changes nothing, and any exception is only written to debug output.
  /// </summary>
  public void SelectData(string rsFeatureSourceName, string rsSchemaName, string rsClassTableName, string rsLayerName)
  {
    try
    {
      DataName pDataName = m_pDataStorage.GetDataName(rsFeatureSourceName,
             rsSchemaName,
             rsClassTableName,
             rsLayerName);
      if (pDataName != null)
      {
        toolStripComboBoxData.SelectedItem = null;
        m_pDataStorage.CurrentDataName = null;
        toolStripComboBoxData.SelectedItem = pDataName;
      }
    }
    catch (System.Exception e)
    {
      System.Diagnostics.Debug.WriteLine(e.Message);
    }
  }
  #endregion

  #region Windows Assembly Editor Generated Code

  /// <summary>
  /// Designer-built layout. The grid is put in VirtualMode with adding and deleting rows turned
  /// off. The top strip holds the data picker, zoom and scroll toggles, options and find controls,
  /// and the bottom strip shows the current row, total rows and selected count. Each control event
  /// is wired to a handler below. The zoom-to and scroll-to buttons use CheckOnClick, so a click
  /// flips Checked and their handlers act on CheckedChanged.
  /// </summary>
  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridForm));
   System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
   System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
   this.dataGridView = new System.Windows.Forms.DataGridView();
   this.toolStripLabelData = new System.Windows.Forms.ToolStripLabel();
   this.toolStripComboBoxData = new Autodesk.Gis.Map.DataGrid.UI.DataNameComboBoxTree();
   this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
   this.toolStripButtonZoomTo = new System.Windows.Forms.ToolStripButton();
   this.toolStripButtonScrollTo = new System.Windows.Forms.ToolStripButton();
   this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
   this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
   this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
   this.toolStripSplitButtonOptions = new System.Windows.Forms.ToolStripSplitButton();
   this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.selectNoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.zoomToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.toolStripComboBoxFind = new System.Windows.Forms.ToolStripComboBox();
   this.toolStripLabelFind = new System.Windows.Forms.ToolStripLabel();
   this.toolStripTop = new System.Windows.Forms.ToolStrip();
   this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
   this.toolStripBottom = new System.Windows.Forms.ToolStrip();
   this.toolStripLabelRow = new System.Windows.Forms.ToolStripLabel();
   this.toolStripTextBoxRow = new System.Windows.Forms.ToolStripTextBox();
   this.toolStripLabelTotalRows = new System.Windows.Forms.ToolStripLabel();
   this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
   this.toolStripLabelNbSelected = new System.Windows.Forms.ToolStripLabel();
   this.contextMenuDataGridCell = new System.Windows.Forms.ContextMenuStrip(this.components);
   this.cutCellContexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.copyCellContexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.pasteCellContexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.editCellContexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.zoomtoCellContexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.helpCellContexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.contextMenuDataGridRow = new System.Windows.Forms.ContextMenuStrip(this.components);
   this.exportRowContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.selectRowContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.selectAllRowContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.selectNoneRowContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.zoomToRowContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.helpRowContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
   this.imageListFilter = new System.Windows.Forms.ImageList(this.components);
   ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
   this.toolStripTop.SuspendLayout();
   this.toolStripBottom.SuspendLayout();
   this.contextMenuDataGridCell.SuspendLayout();
   this.contextMenuDataGridRow.SuspendLayout();
   this.SuspendLayout();
   // 
   // dataGridView
   // 
   resources.ApplyResources(this.dataGridView, "dataGridView");
   this.dataGridView.AllowUserToAddRows = false;
   this.dataGridView.AllowUserToDeleteRows = false;
   this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
   dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
   dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.AppWorkspace;
   dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.HighlightText;
   dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
   dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
   dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
   this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
   this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
   this.dataGridView.EnableHeadersVisualStyles = false;
   this.dataGridView.Name = "dataGridView";
   dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
   dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.AppWorkspace;
   dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.HighlightText;
   dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
   dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
   dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
   this.dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
   this.dataGridView.RowsDefaultCellStyle.BackColor = System.Drawing.SystemColors.ControlLightLight;
   this.dataGridView.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.SystemColors.ControlLight;
   this.dataGridView.VirtualMode = true;
   this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
   this.dataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView_CellValueNeeded);
   this.dataGridView.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dataGridView_CellContextMenuStripNeeded);
   this.dataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_RowPostPaint);
   this.dataGridView.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.dataGridView_RowContextMenuStripNeeded);
   this.dataGridView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView_CellValuePushed);
   this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
   // 
   // toolStripLabelData
   // 
   this.toolStripLabelData.Name = "toolStripLabelData";
   resources.ApplyResources(this.toolStripLabelData, "toolStripLabelData");
   // 
   // toolStripComboBox
   // 
   this.toolStripComboBoxData.Name = "toolStripComboBoxData";
   resources.ApplyResources(this.toolStripComboBoxData, "toolStripComboBoxData");
   this.toolStripComboBoxData.SelectionChanged += new System.EventHandler(this.toolStripComboBoxData_SelectionChanged);
   // 
   // toolStripSeparator1
   // 
   this.toolStripSeparator1.Name = "toolStripSeparator1";
   resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
   // 
   // toolStripButtonZoomTo
   // 
   resources.ApplyResources(this.toolStripButtonZoomTo, "toolStripButtonZoomTo");
   this.toolStripButtonZoomTo.CheckOnClick = true;
   this.toolStripButtonZoomTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
   this.toolStripButtonZoomTo.Name = "toolStripButtonZoomTo";
   this.toolStripButtonZoomTo.CheckedChanged += new System.EventHandler(this.toolStripButtonZoomTo_CheckedChanged);
   // 
   // toolStripButtonScrollTo
   // 
   this.toolStripButtonScrollTo.CheckOnClick = true;
   this.toolStripButtonScrollTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
   resources.ApplyResources(this.toolStripButtonScrollTo, "toolStripButtonScrollTo");
   this.toolStripButtonScrollTo.Name = "toolStripButtonScrollTo";
   this.toolStripButtonScrollTo.CheckedChanged += new System.EventHandler(this.toolStripButtonScrollTo_CheckedChanged);
   // 
   // toolStripSeparator2
   // 
   this.toolStripSeparator2.Name = "toolStripSeparator2";
   resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
   // 
   // toolStripButtonHelp
   // 
   resources.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
   this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
   this.toolStripButtonHelp.Name = "toolStripButtonHelp";
   this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
   // 
   // toolStripSeparator3
   // 
   this.toolStripSeparator3.Name = "toolStripSeparator3";
   resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
   // 
   // toolStripSplitButtonOptions
   // 
   this.toolStripSplitButtonOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
   this.toolStripSplitButtonOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.exportToolStripMenuItem,
    this.selectAllToolStripMenuItem,
    this.selectNoneToolStripMenuItem,
    this.zoomToToolStripMenuItem,
    this.helpToolStripMenuItem});
   resources.ApplyResources(this.toolStripSplitButtonOptions, "toolStripSplitButtonOptions");
   this.toolStripSplitButtonOptions.Name = "toolStripSplitButtonOptions";
   // 
   // exportToolStripMenuItem
   // 
   this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
   resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
   this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
   // 
   // selectAllToolStripMenuItem
   // 
   this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
   resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
   this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
   // 
   // selectNoneToolStripMenuItem
   // 
   this.selectNoneToolStripMenuItem.Name = "selectNoneToolStripMenuItem";
   resources.ApplyResources(this.selectNoneToolStripMenuItem, "selectNoneToolStripMenuItem");
   this.selectNoneToolStripMenuItem.Click += new System.EventHandler(this.selectNoneToolStripMenuItem_Click);
   // 
   // zoomToToolStripMenuItem
   // 
   this.zoomToToolStripMenuItem.Name = "zoomToToolStripMenuItem";
   resources.ApplyResources(this.zoomToToolStripMenuItem, "zoomToToolStripMenuItem");
   this.zoomToToolStripMenuItem.Click += new System.EventHandler(this.zoomToToolStripMenuItem_Click);
   // 
   // helpToolStripMenuItem
   // 
   this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
   resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
   this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
   // 
   // toolStripComboBoxFind
   // 
   this.toolStripComboBoxFind.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
   this.toolStripComboBoxFind.BackColor = System.Drawing.SystemColors.Window;
   resources.ApplyResources(this.toolStripComboBoxFind, "toolStripComboBoxFind");
   this.toolStripComboBoxFind.ForeColor = System.Drawing.SystemColors.WindowText;
   this.toolStripComboBoxFind.Name = "toolStripComboBoxFind";
   this.toolStripComboBoxFind.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripComboBoxFind_Paint);
   this.toolStripComboBoxFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripComboBoxFind_KeyDown);
   this.toolStripComboBoxFind.DropDownClosed += new System.EventHandler(this.toolStripComboBoxFind_DropDownClosed);
   this.toolStripComboBoxFind.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxFind_SelectedIndexChanged);
   this.toolStripComboBoxFind.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripComboBoxFind_KeyUp);
   this.toolStripComboBoxFind.DropDown += new System.EventHandler(this.toolStripComboBoxFind_DropDown);
   // 
   // toolStripLabelFind
   // 
   this.toolStripLabelFind.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
   this.toolStripLabelFind.Name = "toolStripLabelFind";
   resources.ApplyResources(this.toolStripLabelFind, "toolStripLabelFind");
   // 
   // toolStripTop
   // 
   this.toolStripTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
   this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.toolStripLabelData,
    this.toolStripComboBoxData,
    this.toolStripSeparator1,
    this.toolStripButtonZoomTo,
    this.toolStripButtonScrollTo,
    this.toolStripSeparator2,
    this.toolStripButtonHelp,
    this.toolStripSeparator3,
    this.toolStripSplitButtonOptions,
    this.toolStripButtonFind,
    this.toolStripComboBoxFind,
    this.toolStripLabelFind});
   resources.ApplyResources(this.toolStripTop, "toolStripTop");
   this.toolStripTop.Name = "toolStripTop";
   // 
   // toolStripButtonFind
   // 
   this.toolStripButtonFind.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
   this.toolStripButtonFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
   resources.ApplyResources(this.toolStripButtonFind, "toolStripButtonFind");
   this.toolStripButtonFind.Name = "toolStripButtonFind";
   this.toolStripButtonFind.Click += new System.EventHandler(this.toolStripButtonFind_Click);
   // 
   // toolStripBottom
   // 
   resources.ApplyResources(this.toolStripBottom, "toolStripBottom");
   this.toolStripBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
   this.toolStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.toolStripLabelRow,
    this.toolStripTextBoxRow,
    this.toolStripLabelTotalRows,
    this.toolStripSeparator4,
    this.toolStripLabelNbSelected});
   this.toolStripBottom.Name = "toolStripBottom";
   // 
   // toolStripLabelRow
   // 
   this.toolStripLabelRow.Name = "toolStripLabelRow";
   resources.ApplyResources(this.toolStripLabelRow, "toolStripLabelRow");
   // 
   // toolStripTextBoxRow
   // 
   this.toolStripTextBoxRow.Name = "toolStripTextBoxRow";
   resources.ApplyResources(this.toolStripTextBoxRow, "toolStripTextBoxRow");
   this.toolStripTextBoxRow.TextChanged += new System.EventHandler(this.toolStripTextBoxRow_TextChanged);
   // 
   // toolStripLabelTotalRows
   // 
   this.toolStripLabelTotalRows.Name = "toolStripLabelTotalRows";
   resources.ApplyResources(this.toolStripLabelTotalRows, "toolStripLabelTotalRows");
   // 
   // toolStripSeparator4
   // 
   this.toolStripSeparator4.Name = "toolStripSeparator4";
   resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
   // 
   // toolStripLabelNbSelected
   // 
   this.toolStripLabelNbSelected.Name = "toolStripLabelNbSelected";
   resources.ApplyResources(this.toolStripLabelNbSelected, "toolStripLabelNbSelected");
   // 
   // contextMenuDataGridCell
   // 
   this.contextMenuDataGridCell.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.cutCellContexMenuItem,
    this.copyCellContexMenuItem,
    this.pasteCellContexMenuItem,
    this.editCellContexMenuItem,
    this.zoomtoCellContexMenuItem,
    this.helpCellContexMenuItem});
   this.contextMenuDataGridCell.Name = "contextMenuDataGridCell";
   resources.ApplyResources(this.contextMenuDataGridCell, "contextMenuDataGridCell");
   // 
   // cutCellContexMenuItem
   // 
   this.cutCellContexMenuItem.Name = "cutCellContexMenuItem";
   resources.ApplyResources(this.cutCellContexMenuItem, "cutCellContexMenuItem");
   this.cutCellContexMenuItem.Click += new System.EventHandler(this.cutCellContexMenuItem_Click);
   // 
   // copyCellContexMenuItem
   // 
   this.copyCellContexMenuItem.Name = "copyCellContexMenuItem";
   resources.ApplyResources(this.copyCellContexMenuItem, "copyCellContexMenuItem");
   this.copyCellContexMenuItem.Click += new System.EventHandler(this.copyCellContexMenuItem_Click);
   // 
   // pasteCellContexMenuItem
   // 
   this.pasteCellContexMenuItem.Name = "pasteCellContexMenuItem";
   resources.ApplyResources(this.pasteCellContexMenuItem, "pasteCellContexMenuItem");
   this.pasteCellContexMenuItem.Click += new System.EventHandler(this.pasteCellContexMenuItem_Click);
   // 
   // editCellContexMenuItem
   // 
   this.editCellContexMenuItem.Name = "editCellContexMenuItem";
   resources.ApplyResources(this.editCellContexMenuItem, "editCellContexMenuItem");
   this.editCellContexMenuItem.Click += new System.EventHandler(this.editCellContexMenuItem_Click);
   // 
   // zoomtoCellContexMenuItem
   // 
   this.zoomtoCellContexMenuItem.Name = "zoomtoCellContexMenuItem";
   resources.ApplyResources(this.zoomtoCellContexMenuItem, "zoomtoCellContexMenuItem");
   this.zoomtoCellContexMenuItem.Click += new System.EventHandler(this.zoomtoCellContexMenuItem_Click);
   // 
   // helpCellContexMenuItem
   // 
   this.helpCellContexMenuItem.Name = "helpCellContexMenuItem";
   resources.ApplyResources(this.helpCellContexMenuItem, "helpCellContexMenuItem");
   this.helpCellContexMenuItem.Click += new System.EventHandler(this.helpCellContexMenuItem_Click);
   // 
   // contextMenuDataGridRow
   // 
   this.contextMenuDataGridRow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
    this.exportRowContextMenuItem,
    this.selectRowContextMenuItem,
    this.selectAllRowContextMenuItem,
    this.selectNoneRowContextMenuItem,
    this.zoomToRowContextMenuItem,
    this.helpRowContextMenuItem});
   this.contextMenuDataGridRow.Name = "contextMenuDataGridRow";
   resources.ApplyResources(this.contextMenuDataGridRow, "contextMenuDataGridRow");
   // 
   // exportRowContextMenuItem
   // 
   this.exportRowContextMenuItem.Name = "exportRowContextMenuItem";
   resources.ApplyResources(this.exportRowContextMenuItem, "exportRowContextMenuItem");
   this.exportRowContextMenuItem.Click += new System.EventHandler(this.exportRowContextMenuItem_Click);
   // 
   // selectRowContextMenuItem
   // 
   this.selectRowContextMenuItem.Name = "selectRowContextMenuItem";
   resources.ApplyResources(this.selectRowContextMenuItem, "selectRowContextMenuItem");
   this.selectRowContextMenuItem.Click += new System.EventHandler(this.selectRowContextMenuItem_Click);
   // 
   // selectAllRowContextMenuItem
   // 
   this.selectAllRowContextMenuItem.Name = "selectAllRowContextMenuItem";
   resources.ApplyResources(this.selectAllRowContextMenuItem, "selectAllRowContextMenuItem");
   this.selectAllRowContextMenuItem.Click += new System.EventHandler(this.selectAllRowContextMenuItem_Click);
   // 
   // selectNoneRowContextMenuItem
   // 
   this.selectNoneRowContextMenuItem.Name = "selectNoneRowContextMenuItem";
   resources.ApplyResources(this.selectNoneRowContextMenuItem, "selectNoneRowContextMenuItem");
   this.selectNoneRowContextMenuItem.Click += new System.EventHandler(this.selectNoneRowContextMenuItem_Click);
   // 
   // zoomToRowContextMenuItem
   // 
   this.zoomToRowContextMenuItem.Name = "zoomToRowContextMenuItem";
   resources.ApplyResources(this.zoomToRowContextMenuItem, "zoomToRowContextMenuItem");
   this.zoomToRowContextMenuItem.Click += new System.EventHandler(this.zoomToRowContextMenuItem_Click);
   // 
   // helpRowContextMenuItem
   // 
   this.helpRowContextMenuItem.Name = "helpRowContextMenuItem";
   resources.ApplyResources(this.helpRowContextMenuItem, "helpRowContextMenuItem");
   this.helpRowContextMenuItem.Click += new System.EventHandler(this.helpRowContextMenuItem_Click);
   // 
   // imageListFilter
   // 
   this.imageListFilter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFilter.ImageStream")));
   this.imageListFilter.TransparentColor = System.Drawing.Color.Transparent;
   this.imageListFilter.Images.SetKeyName(0, "find_in_columns");
   this.imageListFilter.Images.SetKeyName(1, "remove_find_filter");
   this.imageListFilter.Images.SetKeyName(2, "add_find_filter");
   // 
   // GridForm
   // 
   resources.ApplyResources(this, "$this");
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.toolStripBottom);
   this.Controls.Add(this.toolStripTop);
   this.Controls.Add(this.dataGridView);
   this.Name = "GridForm";
   ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
   this.toolStripTop.ResumeLayout(false);
   this.toolStripTop.PerformLayout();
   this.toolStripBottom.ResumeLayout(false);
   this.toolStripBottom.PerformLayout();
   this.contextMenuDataGridCell.ResumeLayout(false);
   this.contextMenuDataGridRow.ResumeLayout(false);
   this.ResumeLayout(false);
   this.PerformLayout();
  }
  #endregion

  #region System.Windows.Forms.UserControl Implementation

  /// <summary>
  /// Both the selection and cell-value handlers are detached while ResetForm rebuilds storage and
  /// the data list, so the grid neither highlights features nor asks for values during the rebuild;
  /// the using blocks reattach them when they end.
  /// </summary>
  protected override void OnLoad(EventArgs e)
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;

   using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    GridForm.SuspendGridCellValueNeeded suspendGridCellValueNeeded = null;

    using (suspendGridCellValueNeeded = new GridForm.SuspendGridCellValueNeeded(dataGridView, this))
    {
     ResetForm();

    }
   }
  }

  /// <summary>
  /// Selects the rows of objects added to the editor selection. Grid SelectionChanged is detached
  /// so those row changes do not push highlighting back to the drawing, and the view then scrolls
  /// to a selected row if scroll-to is on.
  /// </summary>
  private void EditorEvent_SelectionAdded(object sender, SelectionAddedEventArgs e)
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;

   using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    SelectRowsFromSelectionSet(e.AddedObjects, true);
   }

   if (toolStripButtonScrollTo.Checked)
    ScrollToSelectedRows();
  }

  /// <summary>
  /// Deselects the rows of objects removed from the editor selection, with SelectionChanged
  /// detached in the same way.
  /// </summary>
  private void EditorEvent_SelectionRemoved(object sender, SelectionRemovedEventArgs e)
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;

   using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
   {
     SelectRowsFromSelectionSet(e.RemovedObjects, false);
   }

   if (toolStripButtonScrollTo.Checked)
     ScrollToSelectedRows();
  }

  /// <summary>
  /// Rebuilds the grid selection from the document's implied selection.
  /// DataGridModule.s_bImpliedChanged blocks re-entry while this runs, and nothing happens while
  /// s_bZoomInProgress is set. The finally block clears the flag even after an exception, so later
  /// events are not ignored.
  /// </summary>
  private void EditorEvent_ImpliedSelectionChanged(object sender, EventArgs e)
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;

   if (!DataGridModule.s_bImpliedChanged && !DataGridModule.s_bZoomInProgress)
   {
    DataGridModule.s_bImpliedChanged = true;
    try
    {
     // Each row this form had selected is unhighlighted and deselected and the map emptied, so
     // afterwards the rows reflect only the new implied selection and not a union with the old
     // one.
     if (m_rdictSelectedRowIndexRowId.Count > 0)
     {
      using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
      {
       HighlightFeaturesFromRows(m_rdictSelectedRowIndexRowId, HighlightType.kUnselect, true);
       foreach (KeyValuePair<int, RowId> pair in m_rdictSelectedRowIndexRowId)
       {
        dataGridView.Rows[pair.Key].Selected = false;
       }
       m_rdictSelectedRowIndexRowId.Clear();
      }
     }
     using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
     {
      // A null set makes SelectRowsFromSelectionSet fetch the implied selection from the editor
      // itself.
      SelectRowsFromSelectionSet(null, true);
     }

     if (toolStripButtonScrollTo.Checked)
     {
      ScrollToSelectedRows();
     }
    }
    catch (System.Exception ex)
    {
     System.Diagnostics.Debug.WriteLine(ex.Message);
    }
    finally
    {
     DataGridModule.s_bImpliedChanged = false;
    }
   }
  }


  #region Event Handlers

  /// <summary>
  /// Loads the grid for the DataName picked in the combo box, and a null pick clears the current
  /// data and the grid. The load runs with the cell-value and selection handlers detached because
  /// ShowDataGrid clears and rebuilds the columns and rows.
  /// </summary>
  private void toolStripComboBoxData_SelectionChanged(object sender, EventArgs e)
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;
   GridForm.SuspendGridCellValueNeeded suspendGridCellValueNeeded = null;
   try
   {
    if (toolStripComboBoxData.SelectedItem == null)
    {
     m_pDataStorage.CurrentDataName = null;
     ResetDataView();
     return;
    }
    else
    {
     DataName pDataName = toolStripComboBoxData.SelectedItem;
     // toolStrip sometimes generate two consecutives SelectionChanged events...
     if (m_pDataStorage.CurrentDataName != pDataName)
     {
      // CurrentDataName is cleared before loading. If it is still null when the try ends, because
      // nothing during the load set it or the load threw, the pick is reset below so the combo
      // does not name data the grid is not showing.
      m_pDataStorage.CurrentDataName = null;

      using (suspendGridCellValueNeeded = new GridForm.SuspendGridCellValueNeeded(dataGridView, this))
      {
       using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
       {
        ShowDataGrid(pDataName);
       }
      }
     }
     else
     {
      return;
     }
    }
   }
   catch (System.Exception ex)
   {
    System.Diagnostics.Debug.WriteLine(ex.Message);
   }
   if (m_pDataStorage.CurrentDataName == null)
   {
    toolStripComboBoxData.SelectedItem = null;
   }
  }

  /// <summary>
  /// Jumps to the 1-based row number typed in the bottom box. With 10 rows, typing 4 moves to index
  /// 3. Typing 25 gives 24, clamped to 9, and since the clamped value differs the box is rewritten
  /// to 10. Typing 0 is clamped to index 0. Text that int.Parse rejects throws FormatException or
  /// OverflowException, both SystemExceptions, and the catch rewrites the box with the current row.
  /// </summary>
  private void toolStripTextBoxRow_TextChanged(object sender, EventArgs e)
  {
   try
   {
    if (!string.IsNullOrEmpty(toolStripTextBoxRow.Text))
    {
     int nValueToSet = int.Parse(toolStripTextBoxRow.Text) - 1;
     int nCleanValue = nValueToSet;

     if (nCleanValue < 0)
      nCleanValue = 0;
     else if (nCleanValue > dataGridView.Rows.Count - 1)
      nCleanValue = dataGridView.Rows.Count - 1;

     JumpToRow(nCleanValue, 0);

     if (nCleanValue != nValueToSet)
      UpdateCurrentRowControl();
     // The newly current row glows only if it is selected, because SuperGlowEntity skips
     // unselected rows when turning glow on.
     SuperGlowEntity(dataGridView.CurrentRow, true);
    }
   }
   catch (System.SystemException)
   {
    UpdateCurrentRowControl();
   }
  }

  /// <summary>
  /// Zooms at once only when the toggle is switched on; while it stays checked, SelectionChanged
  /// and SelectAll also zoom after each change.
  /// </summary>
  private void toolStripButtonZoomTo_CheckedChanged(object sender, EventArgs e)
  {
   using (new WaitCursor())
   {
    if (toolStripButtonZoomTo.Checked)
     ZoomToSelectedRows();
   }
  }

  /// <summary>
  /// Scrolls only when switched on; while checked, the editor selection handlers also scroll to the
  /// selected rows.
  /// </summary>
  private void toolStripButtonScrollTo_CheckedChanged(object sender, EventArgs e)
  {
   using (new WaitCursor())
   {
    if (toolStripButtonScrollTo.Checked)
     ScrollToSelectedRows();
   }
  }

  private void toolStripButtonHelp_Click(object sender, EventArgs e)
  {
   Help();
  }

  /// <summary>
  /// Records the column picked in the find list and shows it in the label through the
  /// StringFilterFindColumn format. Picking the item writes the column name into the combo's text,
  /// so m_bEventTextChangedByDropDown asks the next Paint to restore the filter value. The find
  /// button becomes applicable only if a filter value was already typed.
  /// </summary>
  private void toolStripComboBoxFind_SelectedIndexChanged(object sender, EventArgs e)
  {
   try
   {
    m_rsColumnName = (string)toolStripComboBoxFind.ComboBox.SelectedItem;

    string sFormat = ResourceManager.GetString("StringFilterFindColumn", CultureInfo);
    toolStripLabelFind.Text = string.Format(sFormat, m_rsColumnName);
    m_bEventTextChangedByDropDown = true;

    if (!string.IsNullOrEmpty(m_rsFilterValue))
    {
     SetFilterButtonState(FilterState.kCanBeApplied);
    }
   }
   catch (System.Exception ex)
   {
    System.Diagnostics.Debug.WriteLine(ex.Message);
   }
  }

  /// <summary>
  /// Acts once per column pick: the flag is cleared before the text is restored, so later paints
  /// leave the user's typing alone.
  /// </summary>
  private void toolStripComboBoxFind_Paint(object sender, PaintEventArgs e)
  {
   if (m_bEventTextChangedByDropDown)
   {
    m_bEventTextChangedByDropDown = false;
    toolStripComboBoxFind.ComboBox.Text = m_rsFilterValue;
   }
  }

  /// <summary>
  /// Stores the typed text as the filter value after every key release. Enter applies the filter
  /// when both column and value are set, removes it when the value is empty, and does nothing when
  /// only the column is missing. An Enter flagged by KeyDown is skipped once and the flag cleared.
  /// Any other key marks the filter applicable when a column and a value exist.
  /// </summary>
  private void toolStripComboBoxFind_KeyUp(object sender, KeyEventArgs e)
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;
   try
   {
    using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
    {
     m_rsFilterValue = toolStripComboBoxFind.ComboBox.Text;

     if (e.KeyCode == Keys.Enter)
     {
      if (false == m_bComboFindEnterPressedOnDropDown)
      {
       if (!string.IsNullOrEmpty(m_rsColumnName) && !string.IsNullOrEmpty(m_rsFilterValue))
       {
        ApplyFilter();
       }
       else
       {
        if (string.IsNullOrEmpty(m_rsFilterValue))
        {
         RemoveFilter();
        }
       }
      }
      else
      {
       m_bComboFindEnterPressedOnDropDown = false;
      }
     }
     else
     {
      if (!string.IsNullOrEmpty(m_rsColumnName))
      {
       if (!string.IsNullOrEmpty(m_rsFilterValue))
       {
        SetFilterButtonState(FilterState.kCanBeApplied);
       }
      }
     }
    }
   }
   catch (System.Exception exp)
   {
    System.Diagnostics.Debug.WriteLine(exp.Message);
   }
  }

  /// <summary>
  /// Only an Enter pressed while the list is open sets the flag that KeyUp consumes.
  /// </summary>
  private void toolStripComboBoxFind_KeyDown(object sender, KeyEventArgs e)
  {
   try
   {
    if (toolStripComboBoxFind.ComboBox.DroppedDown && e.KeyCode == Keys.Enter)
     m_bComboFindEnterPressedOnDropDown = true;
   }
   catch (System.Exception ex)
   {
    System.Diagnostics.Debug.WriteLine(ex.Message);
   }
  }

  /// <summary>
  /// KeepFocus stays on while the find list is open and goes off when it closes; both handlers do
  /// nothing when no palette set is stored.
  /// </summary>
  private void toolStripComboBoxFind_DropDown(object sender, EventArgs e)
  {
   if (m_ps != null)
    m_ps.KeepFocus = true;
  }

  private void toolStripComboBoxFind_DropDownClosed(object sender, EventArgs e)
  {
   if (m_ps != null)
    m_ps.KeepFocus = false;
  }

  /// <summary>
  /// Toggle driven by CurrentFilterState: an applied filter is removed, a ready one is applied, and
  /// the inactive state does nothing.
  /// </summary>
  private void toolStripButtonFind_Click(object sender, EventArgs e)
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;
   using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    if (FilterState.kApplied == CurrentFilterState)
    {
     RemoveFilter();
    }
    else
    {
     if (FilterState.kCanBeApplied == CurrentFilterState)
     {
      ApplyFilter();
     }
    }
   }
  }

  /// <summary>
  /// This and the other menu handlers forward to shared operations, so toolbar and context menus
  /// behave alike; zooming runs under a wait cursor.
  /// </summary>
  private void zoomToToolStripMenuItem_Click(object sender, EventArgs e)
  {
   using (new WaitCursor())
   {
    ZoomToSelectedRows();
   }
  }

  private void exportToolStripMenuItem_Click(object sender, EventArgs e)
  {
   ExportSelectionToCsv();
  }

  private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
  {
   SelectAll();
  }

  private void selectNoneToolStripMenuItem_Click(object sender, EventArgs e)
  {
   SelectNone();
  }

  private void helpToolStripMenuItem_Click(object sender, EventArgs e)
  {
   Help();
  }

  /// <summary>
  /// Virtual-mode supplier: the value comes from the cached RowId at the row index, looked up by
  /// the column's Name. A row at or beyond the cached count, a null property value or a thrown
  /// exception all leave the cell empty, the last two with a debug message.
  /// </summary>
  private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
  {
   try
   {
    if (e.RowIndex < m_pDataStorage.GetRowIdsCount())
    {
     object pValue = m_pDataStorage.GetRowId(e.RowIndex).GetPropertyValue(dataGridView.Columns[e.ColumnIndex].Name);
     if (pValue != null)
     {
      e.Value = pValue;
     }
     else
     {
      System.Diagnostics.Debug.WriteLine(string.Concat("Could not get the property ", dataGridView.Columns[e.ColumnIndex].Name));
     }
    }
   }
   catch (System.Exception ex)
   {
    System.Diagnostics.Debug.WriteLine(ex.Message);
   }
  }

  /// <summary>
  /// Reacts to the user changing the grid selection: features of new rows are highlighted and
  /// dropped ones unhighlighted, the glow moves from the previous row to the current one, the
  /// counters refresh, and zoom-to is honoured. Selection changes made by this form's own code run
  /// with this handler detached and do the same bookkeeping themselves.
  /// </summary>
  private void dataGridView_SelectionChanged(object sender, EventArgs e)
  {
   int nRowIndex;
   using (new WaitCursor())
   {
    try
    {
     UpdateHighlightedFeaturesFromSelectedRows();

     nRowIndex = m_nOldSuperGlowedRowIndex;

     if (-1 != nRowIndex)
     {
      SuperGlowEntity(dataGridView.Rows[nRowIndex], false);
     }

     SuperGlowEntity(dataGridView.CurrentRow, true);
     UpdateCurrentRowControl();
     UpdateTotalSelectRowsControl();

     if (toolStripButtonZoomTo.Checked)
     {
      ZoomToSelectedRows();
     }
    }
    catch (System.Exception ex)
    {
     System.Diagnostics.Debug.WriteLine(ex.Message);
    }
   }
  }

  /// <summary>
  /// Writes an edited value back through RowId.SetPropertyValue. Success clears the cell's tooltip
  /// and a failure stores the exception message there; dataGridView_RowPostPaint treats a non-empty
  /// tooltip as the error marker and outlines that cell in red.
  /// </summary>
  private void dataGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
  {
   System.Exception pException = null;
   RowId pRowId = null;
   try
   {
    if (e.RowIndex < m_pDataStorage.GetRowIdsCount())
    {
     dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = string.Empty;
     pRowId = m_pDataStorage.GetRowId(e.RowIndex);

     pRowId.SetPropertyValue(dataGridView.Columns[e.ColumnIndex].Name, e.Value);
    }
   }
   catch (System.Exception exp)
   {
    pException = exp;
    dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = pException.Message;
   }
  }

  /// <summary>
  /// Sorts by the clicked column. A new column starts Ascending and the old column's glyph is
  /// cleared, while clicking the same column flips the order, so two clicks on one column give
  /// Ascending then Descending. The header text and direction go to OrderRows, which reloads the
  /// rows.
  /// </summary>
  private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
  {
   DataGridViewColumn pSortedColumn;
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;
   using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    try
    {
     pSortedColumn = m_pSortedColumn;
     if (dataGridView.Columns[e.ColumnIndex] != pSortedColumn)
     {
      if (pSortedColumn != null)
      {
       pSortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
      }
      m_pSortedColumn = dataGridView.Columns[e.ColumnIndex];
      m_sortOrder = SortOrder.Ascending;
     }
     else
     {
      SortOrder order = m_sortOrder;
      if (SortOrder.Ascending == order)
      {
       m_sortOrder = SortOrder.Descending;
      }
      else if (SortOrder.Descending == order)
      {
       m_sortOrder = SortOrder.Ascending;
      }
     }
     m_pSortedColumn.HeaderCell.SortGlyphDirection = m_sortOrder;

     bool bAscending = (SortOrder.Ascending == m_sortOrder);
     OrderRows(dataGridView.Columns[e.ColumnIndex].HeaderText, bAscending);
    }
    catch (System.Exception exp)
    {
     System.Diagnostics.Debug.WriteLine(exp.Message);
    }
   }
  }

  /// <summary>
  /// Draws error markers after each row paints. Every cell with tooltip text gets a red one-pixel
  /// outline, and if any does the row header gets a warning icon. The enumerator and pen are
  /// disposed in finally because the loop can throw.
  /// </summary>
  private void dataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
  {
   Pen pErrorPen = new Pen(Color.Red);
   pErrorPen.Width = 1.0f;
   System.Collections.IEnumerator enumerator = dataGridView.Rows[e.RowIndex].Cells.GetEnumerator();
   bool bHas = false;

   try
   {
    while (enumerator.MoveNext())
    {
     DataGridViewCell pCell = (DataGridViewCell)enumerator.Current;
     if (!pCell.ToolTipText.Equals(string.Empty))
     {
      Rectangle cellDisplayRectangle = dataGridView.GetCellDisplayRectangle(pCell.ColumnIndex, pCell.RowIndex, false);
      // When the visible part of a cell is narrower than the cell, the rectangle is widened to the
      // full cell width while keeping its right edge. Example: a 100-pixel cell shown from 0 to 40
      // gives a rectangle from -60 to 40, and the part left of 0 is clipped.
      if (cellDisplayRectangle.Width < pCell.Size.Width)
      {
       cellDisplayRectangle.Location = new Point(cellDisplayRectangle.Right - pCell.Size.Width, cellDisplayRectangle.Top);
       cellDisplayRectangle.Width = pCell.Size.Width;
      }
      // The net effect keeps the top-left corner and takes 2 pixels off the width and height, so a
      // 100 by 20 cell at (0,0) is outlined as 98 by 18 at (0,0), inside the cell's grid lines.
      cellDisplayRectangle.Inflate(-1, -1);
      cellDisplayRectangle.Offset(-1, -1);
      e.Graphics.DrawRectangle(pErrorPen, cellDisplayRectangle);
      bHas = true;
     }
    }
   }
   finally
   {
    System.IDisposable disposable = enumerator as System.IDisposable;
    if (disposable != null)
    {
     disposable.Dispose();
    }
    pErrorPen.Dispose();
   }
   if (bHas)
   {
    Rectangle pColumnDisplayRectangle = dataGridView.GetCellDisplayRectangle(-1, e.RowIndex, false);
    System.Drawing.Icon pErrorIcon = new System.Drawing.Icon(System.Drawing.SystemIcons.Exclamation, 16, 16);

    // The icon is 16 pixels unless the row is shorter, in which case it is the row height minus 2,
    // and it is centred vertically. A 22-pixel row gives size 16 and top 3, and a 12-pixel row
    // gives size 10 and top 1. It sits 2 pixels left of the row header's right edge.
    int nIconSize = (16 < e.RowBounds.Height - 2) ? 16 : e.RowBounds.Height - 2;
    int nIconTop = ((e.RowBounds.Height - nIconSize) / 2 < 0) ? 0 : (e.RowBounds.Height - nIconSize) / 2;

    Rectangle pIconRect = new Rectangle(pColumnDisplayRectangle.Right + (-2 - nIconSize), pColumnDisplayRectangle.Top + nIconTop, nIconSize, nIconSize);
    e.Graphics.DrawIcon(pErrorIcon, pIconRect);
    pErrorIcon.Dispose();
   }
  }

  /// <summary>
  /// Right-clicking a row other than the current one first makes it current and glowed, so the menu
  /// actions apply to it. A click on the row header (column -1) jumps to column 0 and gets the row
  /// menu, a data cell gets the cell menu, and a header row (index below 0) gets none.
  /// </summary>
  private void dataGridView_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
  {
   int nColumnIndex = e.ColumnIndex;
   if (-1 == nColumnIndex)
   {
    nColumnIndex = 0;
   }
   if (e.RowIndex >= 0)
   {
    if (dataGridView.CurrentCell.RowIndex != e.RowIndex)
    {
     JumpToRow(e.RowIndex, nColumnIndex);
     SuperGlowEntity(dataGridView.CurrentRow, true);
     UpdateCurrentRowControl();
    }
    if (-1 == e.ColumnIndex)
    {
     e.ContextMenuStrip = this.contextMenuDataGridRow;
    }
    else
    {
     e.ContextMenuStrip = this.contextMenuDataGridCell;
    }

   }
  }

  private void zoomtoCellContexMenuItem_Click(object sender, EventArgs e)
  {
   using (new WaitCursor())
   {
    ZoomToSelectedRows();
   }
  }

  private void editCellContexMenuItem_Click(object sender, EventArgs e)
  {
   try
   {
    dataGridView.BeginEdit(true);
   }
   catch (System.Exception exp)
   {
    System.Diagnostics.Debug.WriteLine(exp.Message);
   }
  }

  /// <summary>
  /// Copies the current value to the clipboard, then opens the editor and empties its text; like
  /// any edit, the change is committed only when editing ends, through CellValuePushed. A cell with
  /// no value or a failing clipboard call is only logged.
  /// </summary>
  private void cutCellContexMenuItem_Click(object sender, EventArgs e)
  {
   System.Exception pException = null;
   try
   {
    System.Windows.Forms.Clipboard.SetText(dataGridView.CurrentCell.Value.ToString());
    dataGridView.BeginEdit(true);
    dataGridView.EditingControl.Text = string.Empty;
   }
   catch (System.Exception exp)
   {
    pException = exp;
    System.Diagnostics.Debug.WriteLine(pException.Message);
   }
  }

  private void copyCellContexMenuItem_Click(object sender, EventArgs e)
  {
   try
   {
    System.Windows.Forms.Clipboard.SetText(dataGridView.CurrentCell.Value.ToString());
   }
   catch (System.Exception exp)
   {
    System.Diagnostics.Debug.WriteLine(exp.Message);
   }
  }

  /// <summary>
  /// Replaces the editor text with the clipboard text; nothing is committed until editing ends.
  /// </summary>
  private void pasteCellContexMenuItem_Click(object sender, EventArgs e)
  {
   try
   {
    dataGridView.BeginEdit(true);
    dataGridView.EditingControl.Text = System.Windows.Forms.Clipboard.GetText();
   }
   catch (System.Exception exp)
   {
    System.Diagnostics.Debug.WriteLine(exp.Message);
   }
  }

  private void helpCellContexMenuItem_Click(object sender, EventArgs e)
  {
   Help();
  }

  private void dataGridView_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
  {
   try
   {
    e.ContextMenuStrip = this.contextMenuDataGridRow;

   }
   catch (System.Exception exp)
   {
    System.Diagnostics.Debug.WriteLine(exp.Message);
   }
  }

  private void exportRowContextMenuItem_Click(object sender, EventArgs e)
  {
   ExportSelectionToCsv();
  }

  /// <summary>
  /// Toggles the current row's selection. The SelectionChanged handler stays attached here, so
  /// highlighting follows through it.
  /// </summary>
  private void selectRowContextMenuItem_Click(object sender, EventArgs e)
  {
   if (dataGridView.Rows.Count != 0)
   {
    try
    {
     dataGridView.CurrentRow.Selected = !dataGridView.CurrentRow.Selected;
    }
    catch (System.Exception exp)
    {
     System.Diagnostics.Debug.WriteLine(exp.Message);
    }
   }
  }

  private void selectAllRowContextMenuItem_Click(object sender, EventArgs e)
  {
   SelectAll();
  }

  private void selectNoneRowContextMenuItem_Click(object sender, EventArgs e)
  {
   SelectNone();
  }

  private void zoomToRowContextMenuItem_Click(object sender, EventArgs e)
  {
   using (new WaitCursor())
   {
    ZoomToSelectedRows();
   }
  }

  private void helpRowContextMenuItem_Click(object sender, EventArgs e)
  {
   Help();
  }
  #endregion

  /// <summary>
  /// Loads a DataName into the grid. The rows, columns, selection map and glow index are reset and
  /// old highlights cleared before the columns are built. If the columns cannot be built, the grid
  /// stays empty. If FeaturesAvailable is false, only the columns are shown and the name is kept in
  /// m_idleDataName. Otherwise row ids are cached in storage and ResetRows sizes the grid.
  /// </summary>
  public void ShowDataGrid(DataName dataName)
  {
   try
   {
    using (new WaitCursor())
    {
     m_nOldSuperGlowedRowIndex = -1;

     m_rdictSelectedRowIndexRowId.Clear();
     dataGridView.Columns.Clear();
     dataGridView.Rows.Clear();

     HighlightFeaturesFromRows(m_rdictSelectedRowIndexRowId, HighlightType.kUnselect | HighlightType.kHighlightOFF, true);
     SuperGlowEntity(dataGridView.CurrentRow, false);

     if (!BuildGridColumnsFromData(dataName))
     {
      return;
     }

     // only cache columns... wait for the user action
     if (!dataName.FeaturesAvailable())
     {
      m_idleDataName = dataName;
      return;
     }
     m_idleDataName = null;

     m_pDataStorage.CacheRowIdsFromData(dataName, null, null);

     ResetRows();
    }
   }
   catch (System.Exception e)
   {
    System.Diagnostics.Debug.WriteLine(e.Message);
   }
  }

  /// <summary>
  /// Looks up a resource string in the culture held by CultureInfo.
  /// </summary>
  public string GetResString(string id)
  {
   return ResourceManager.GetString(id, CultureInfo);
  }
  #endregion

  #region General Protected Operations
  /// <summary>
  /// The StringTotalRowsControl resource is the format string; the grid's row count is passed as
  /// argument 0.
  /// </summary>
  protected void UpdateTotalRowsControl()
  {
   toolStripLabelTotalRows.Text = string.Format(ResourceManager.GetString("StringTotalRowsControl", CultureInfo),
     dataGridView.RowCount);
  }

  /// <summary>
  /// Shows the current row as a 1-based number, so index 4 displays 5, or nothing when there is no
  /// current cell. The box's TextChanged handler is detached meanwhile, so writing the text does
  /// not trigger a jump back to the row.
  /// </summary>
  protected void UpdateCurrentRowControl()
  {
   using (new SuspendCurrentRowTextChangedEvent(toolStripTextBoxRow, this))
   {
    if (dataGridView.CurrentCell != null)
    {
     toolStripTextBoxRow.Text = string.Format("{0:D}", dataGridView.CurrentCell.RowIndex + 1);
    }
    else
    {
     toolStripTextBoxRow.Text = string.Empty;
    }
   }
  }

  /// <summary>
  /// Counts rows in the Selected state from the grid itself, not from the selection map.
  /// </summary>
  protected void UpdateTotalSelectRowsControl()
  {
   toolStripLabelNbSelected.Text =
    string.Format(ResourceManager.GetString("StringTotalSelectRowsControl", CultureInfo),
     dataGridView.Rows.GetRowCount(DataGridViewElementStates.Selected));
  }

  /// <summary>
  /// Moves the current cell without losing the multi-row selection. The selected rows are first
  /// copied into a list, because setting CurrentCell can change SelectedRows, and are reselected
  /// afterwards. SelectionChanged is detached so the move causes no highlighting. Glow is switched
  /// off on the old current row and callers glow the new one. An out-of-range index throws inside
  /// and is only logged.
  /// </summary>
  protected void JumpToRow(int nRowIndex, int nColumnIndex)
  {
   System.Collections.IEnumerator rowEnumerator;
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;

   try
   {
    using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
    {
     SuperGlowEntity(dataGridView.CurrentRow, false);
     List<DataGridViewRow> aRow = new List<DataGridViewRow>();
     rowEnumerator = dataGridView.SelectedRows.GetEnumerator();
     try
     {
      while (rowEnumerator.MoveNext())
      {
       aRow.Add((DataGridViewRow)rowEnumerator.Current);
      }
     }
     finally
     {
      System.IDisposable disposable = rowEnumerator as System.IDisposable;
      if (disposable != null)
      {
       disposable.Dispose();
      }
     }
     dataGridView.CurrentCell = dataGridView.Rows[nRowIndex].Cells[nColumnIndex];
     foreach (DataGridViewRow row in aRow)
     {
      row.Selected = true;
     }
    }
   }
   catch (System.Exception e)
   {
    System.Diagnostics.Debug.WriteLine(e.Message);
   }
  }

  /// <summary>
  /// Order matters: the unhighlight pass compares the old map with the grid's selection before
  /// HighlightFeaturesFromSelectedRows replaces the map. Example: with map {2,5} and rows 5 and 7
  /// now selected, row 2 is unhighlighted, then the map becomes {5,7} and both are highlighted.
  /// UpdateScreen then redraws the drawing.
  /// </summary>
  protected void UpdateHighlightedFeaturesFromSelectedRows()
  {
   UnHighlightFeaturesFromDeSelectedRows();
   HighlightFeaturesFromSelectedRows();

   Autodesk.AutoCAD.ApplicationServices.Application.UpdateScreen();
  }

  /// <summary>
  /// Rebuilds the map from scratch from SelectedRows, so afterwards it matches the grid, and
  /// highlights every entry.
  /// </summary>
  protected void HighlightFeaturesFromSelectedRows()
  {
   try
   {
    m_rdictSelectedRowIndexRowId.Clear();
    foreach (DataGridViewRow pRow in dataGridView.SelectedRows)
    {
     int nRowIndex = pRow.Index;
     m_rdictSelectedRowIndexRowId.Add(nRowIndex, m_pDataStorage.GetRowId(nRowIndex));
    }
    HighlightFeaturesFromRows(m_rdictSelectedRowIndexRowId,
        HighlightType.kSelect |
        HighlightType.kHighlightON,
        true);
   }
   catch (System.Exception ex)
   {
    System.Diagnostics.Debug.WriteLine(ex.Message);
   }
  }

  /// <summary>
  /// Collects rows that are still in the map but no longer selected in the grid and unhighlights
  /// only those; the map itself is left for the caller to rebuild.
  /// </summary>
  protected void UnHighlightFeaturesFromDeSelectedRows()
  {
   // m_rdictSelectedRowIndexRowId.Count == 0 on very first run
   if (m_rdictSelectedRowIndexRowId.Count != 0)
   {
    try
    {
     Dictionary<int, RowId> rdictUnSelectedRowIndexRowId = new Dictionary<int, RowId>();
     foreach (KeyValuePair<int, RowId> pCurrent in m_rdictSelectedRowIndexRowId)
     {
      if (!dataGridView.SelectedRows.Contains(dataGridView.Rows[pCurrent.Key]))
      {
       rdictUnSelectedRowIndexRowId.Add(pCurrent.Key, pCurrent.Value);
      }
     }
     HighlightFeaturesFromRows(rdictUnSelectedRowIndexRowId, HighlightType.kUnselect, true);
    }
    catch (System.Exception e)
    {
     System.Diagnostics.Debug.WriteLine(e.Message);
    }
   }
  }

  /// <summary>
  /// Turns one row's feature glow on or off. Turning it on needs the row to be selected, while
  /// turning it off always proceeds. A null row or a row with no RowId is ignored. The index of a
  /// glowed row is kept so the next SelectionChanged can switch it off, and turning any row off
  /// resets the index to -1.
  /// </summary>
  protected void SuperGlowEntity(DataGridViewRow rRow, bool bSuperGlow)
  {
   // rRow can be null
   if (null != rRow)
   {
    if (m_pDataStorage.GetRowId(rRow.Index) != null)
    {
     if (!bSuperGlow || dataGridView.Rows[rRow.Index].Selected)
     {
      Dictionary<int, RowId> rdictSuperGlowRowIndexRowId = new Dictionary<int, RowId>();
      rdictSuperGlowRowIndexRowId.Add(rRow.Index, m_pDataStorage.GetRowId(rRow.Index));
      HighlightType eHighlightType = (!bSuperGlow) ?
       (HighlightType.kUnselect | HighlightType.kSuperGlowOFF) :
       (HighlightType.kSelect | HighlightType.kSuperGlowON);
      HighlightFeaturesFromRows(rdictSuperGlowRowIndexRowId, eHighlightType, true);

      if (bSuperGlow)
       m_nOldSuperGlowedRowIndex = rRow.Index;
      else
       m_nOldSuperGlowedRowIndex = -1;
     }
    }
   }
  }

  /// <summary>
  /// Selects or deselects the grid rows whose features are in a drawing selection set; an empty
  /// grid is left alone. A null set means the editor's implied selection, and if SelectImplied does
  /// not return OK the null set is passed on. Features whose row index is -1 are skipped, and only
  /// rows whose state actually changes update the map.
  /// </summary>
  protected void SelectRowsFromSelectionSet(SelectionSet pSelSet, bool bSelect)
  {
   if (0 != dataGridView.Rows.Count)
   {
    GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;
    using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
    {
     SelectionSet pLocalSelSet = pSelSet;
     if (null == pSelSet)
     {
      PromptSelectionResult ssRes = m_editor.SelectImplied();

      if (PromptStatus.OK == ssRes.Status)
       pLocalSelSet = ssRes.Value;
     }
     List<RowId> targetRowIds = m_pDataStorage.GetRowIds(pLocalSelSet);

     if (null != targetRowIds)
     {
      HighlightType eHighlightType;
      foreach (RowId rowId in targetRowIds)
      {
       int nRow = m_pDataStorage.GetRowIndex(rowId);

       if (-1 != nRow)
       {
        if (dataGridView.Rows[nRow].Selected != bSelect)
        {
         dataGridView.Rows[nRow].Selected = bSelect;
         if (bSelect)
         {
          if (!m_rdictSelectedRowIndexRowId.ContainsKey(nRow))
           m_rdictSelectedRowIndexRowId.Add(nRow, rowId);
         }
         else
         {
          if (m_rdictSelectedRowIndexRowId.ContainsKey(nRow))
           m_rdictSelectedRowIndexRowId.Remove(nRow);

         }
        }
       }
      }
      eHighlightType = (!bSelect) ?
       (HighlightType.kUnselect | HighlightType.kHighlightOFF) :
       (HighlightType.kSelect | HighlightType.kHighlightON);

      HighlightFeaturesFromRows(m_rdictSelectedRowIndexRowId, eHighlightType, true);
      // Glow is reapplied to the current row, which glows only if that row is now selected.
      SuperGlowEntity(dataGridView.CurrentRow, true);
     }
     UpdateTotalSelectRowsControl();
    }
   }
  }

  /// <summary>
  /// Selects every row with SelectionChanged detached, so it does its own bookkeeping. Newly
  /// selected rows join the map and all mapped rows are highlighted. Then the screen, the counters
  /// and the current-row box are refreshed, and zoom-to is honoured.
  /// </summary>
  protected void SelectAll()
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;

   if (0 != dataGridView.Rows.Count)
   {
    using (new WaitCursor())
    {
     try
     {
      using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
      {
       foreach (DataGridViewRow pRow in dataGridView.Rows)
       {
        if (!pRow.Selected)
        {
         pRow.Selected = true;
         if (!m_rdictSelectedRowIndexRowId.ContainsKey(pRow.Index))
          m_rdictSelectedRowIndexRowId.Add(pRow.Index, m_pDataStorage.GetRowId(pRow.Index));
        }
       }

       HighlightFeaturesFromRows(m_rdictSelectedRowIndexRowId,
             HighlightType.kSelect | HighlightType.kHighlightON,
             true);

       Autodesk.AutoCAD.ApplicationServices.Application.UpdateScreen();
       UpdateTotalSelectRowsControl();
       UpdateCurrentRowControl();
       if (toolStripButtonZoomTo.Checked)
       {
        ZoomToSelectedRows();
       }
      }
     }
     catch (System.Exception e)
     {
      System.Diagnostics.Debug.WriteLine(e.Message);
     }
    }
   }
  }

  /// <summary>
  /// Deselects every selected row. Only rows that were in the map are removed from it and gathered
  /// in a separate dictionary, so one call unhighlights just those.
  /// </summary>
  protected void SelectNone()
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;

   if (0 != dataGridView.Rows.Count)
   {
    using (new WaitCursor())
    {
     try
     {
      using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
      {
       Dictionary<int, RowId> rdictSelectedRowIndexRowId = new Dictionary<int, RowId>();
       foreach (DataGridViewRow pRow in dataGridView.SelectedRows)
       {
        pRow.Selected = false;

        if (m_rdictSelectedRowIndexRowId.ContainsKey(pRow.Index))
        {
         m_rdictSelectedRowIndexRowId.Remove(pRow.Index);
         rdictSelectedRowIndexRowId.Add(pRow.Index, m_pDataStorage.GetRowId(pRow.Index));
        }
       }
       HighlightFeaturesFromRows(rdictSelectedRowIndexRowId,
             HighlightType.kUnselect,
             true);
       Autodesk.AutoCAD.ApplicationServices.Application.UpdateScreen();
       UpdateTotalSelectRowsControl();
       UpdateCurrentRowControl();
      }
     }
     catch (System.Exception e)
     {
      System.Diagnostics.Debug.WriteLine(e.Message);
     }
    }
   }
  }

  /// <summary>
  /// Writes the selected rows, sorted by row index, one line per row, with values joined by commas
  /// in column order. A null value is written as an empty field, and a row with no values is
  /// not written. Nothing happens when no row is selected.
  /// </summary>
  protected void ExportSelectionToCsv()
  {
   System.Windows.Forms.SaveFileDialog saveFileDialog = null;
   System.IO.StreamWriter pWriter = null;
   string strBuffer = null;
   if (m_rdictSelectedRowIndexRowId.Count != 0)
   {
    try
    {
     using (saveFileDialog = new System.Windows.Forms.SaveFileDialog())
     {
      saveFileDialog.DefaultExt = ResourceManager.GetString("StringCsvExtension", CultureInfo);
      saveFileDialog.Filter = ResourceManager.GetString("StringCsvFilter", CultureInfo);
      saveFileDialog.Title = ResourceManager.GetString("StringCsvExportDialogTitle", CultureInfo);
      if (System.Windows.Forms.DialogResult.OK != saveFileDialog.ShowDialog(this))
      {
       return;
      }
      System.IO.Stream pStream = null;
      pStream = saveFileDialog.OpenFile();
      if (null == pStream)
      {
       return;
      }
      pWriter = new System.IO.StreamWriter(pStream);
      try
      {
       bool bStart = true;
       List<int> aIndexRow = new List<int>();

       foreach (KeyValuePair<int, RowId> pPair in m_rdictSelectedRowIndexRowId)
        aIndexRow.Add(pPair.Key);

       // Dictionary order is not row order, so the keys are sorted to write rows top to bottom.
       aIndexRow.Sort();
       strBuffer = string.Empty;

       foreach (int index in aIndexRow)
       {
        RowId rowId = m_rdictSelectedRowIndexRowId[index];
        // bStart stays true until some column yields a value. Three columns giving A, null and C
        // write the line A,,C, while three nulls build ,, and the line is skipped. Values come
        // from the RowId, not from the displayed cells.
        bStart = true;
        strBuffer = string.Empty;
        for (int nColumn = 0; nColumn < dataGridView.ColumnCount; nColumn++)
        {
         object pValue = rowId.GetPropertyValue(dataGridView.Columns[nColumn].Name);
         if (0 != nColumn)
          strBuffer += ",";
         if (null != pValue)
         {
          bStart = false;
          strBuffer += pValue.ToString();
         }
        }
        if (!bStart)
         pWriter.WriteLine(strBuffer);
       }
       pWriter.Flush();
       pWriter.Close();
      }
      finally
      {
       System.IDisposable disposable = pWriter as System.IDisposable;
       if (disposable != null)
       {
        disposable.Dispose();
       }
      }
     }
    }
    catch (System.Exception ex)
    {
     System.Diagnostics.Debug.WriteLine(ex.Message);
    }
   }
  }

  /// <summary>
  /// bIsFirst is never cleared, so the loop only takes the first entry the map's enumeration
  /// yields, makes that row current and glowed, and stops.
  /// </summary>
  protected void ScrollToSelectedRows()
  {
   if (m_rdictSelectedRowIndexRowId.Count != 0)
   {
    try
    {
     bool bIsFirst = true;
     foreach (KeyValuePair<int, RowId> current in m_rdictSelectedRowIndexRowId)
     {
      if (bIsFirst)
      {
       JumpToRow(current.Key, 0);
       UpdateCurrentRowControl();
       SuperGlowEntity(dataGridView.CurrentRow, true);

       break;
      }
     }
    }
    catch (System.Exception ex)
    {
     System.Diagnostics.Debug.WriteLine(ex.Message);
    }
   }
  }

  #region toolStripComboBoxFind Operations
  /// <summary>
  /// The state is stored and the button image swapped only when an image is found for the state's
  /// key, so a missing image leaves the old state in force.
  /// </summary>
  private void SetFilterButtonState(FilterState filterState)
  {
   try
   {
    System.Drawing.Image pImage = null;
                switch (filterState)
                {
                    case FilterState.kInactive:
                        pImage = imageListFilter.Images["find_in_columns"];
                        break;
                    case FilterState.kCanBeApplied:
                        pImage = imageListFilter.Images["add_find_filter"];
                        break;
                    case FilterState.kApplied:
                        pImage = imageListFilter.Images["remove_find_filter"];
                        break;
                    default:
                        break;
                }
    if (pImage != null)
    {
     m_currentFilterState = filterState;
     toolStripButtonFind.Image = pImage;
    }
   }
   catch (System.Exception ex)
   {
    System.Diagnostics.Debug.WriteLine(ex.Message);
   }
  }

  /// <summary>
  /// Filters rows by m_rsColumnName and m_rsFilterValue. Highlights and the map are cleared, the
  /// rows are emptied, ids are re-cached under the filter on the current DataName, the button is
  /// set to applied, and ResetRows sizes the grid and reselects from the implied selection. Cell
  /// values are not requested while the rows change. It needs a current DataName; without one the
  /// call throws and the exception is only logged.
  /// </summary>
  protected void ApplyFilter()
  {
   GridForm.SuspendGridCellValueNeeded suspendGridCellValueNeeded = null;

   using (new WaitCursor())
   {
    try
    {
     using (suspendGridCellValueNeeded = new GridForm.SuspendGridCellValueNeeded(dataGridView, this))
     {
      HighlightFeaturesFromRows(m_rdictSelectedRowIndexRowId, HighlightType.kUnselect, true);
      m_rdictSelectedRowIndexRowId.Clear();
      dataGridView.Rows.Clear();

      m_pDataStorage.CurrentDataName.CacheRowIds(m_rsColumnName, m_rsFilterValue);

      SetFilterButtonState(FilterState.kApplied);

      ResetRows();
     }
    }
    catch (System.Exception ex1)
    {
     System.Diagnostics.Debug.WriteLine(ex1.Message);
    }
   }
  }

  /// <summary>
  /// Reverses ApplyFilter and empties the find fields. SelectedIndexChanged is detached while the
  /// combo text is cleared, so clearing it does not count as a column pick. The filter condition is
  /// cleared on the current DataName before rows are re-cached without one.
  /// </summary>
  protected void RemoveFilter()
  {
   GridForm.SuspendComboBoxFindSelectedIndexChangedEvent comboBoxFindSelectedIndexChanged = null;
   GridForm.SuspendGridCellValueNeeded suspendGridCellValueNeeded = null;
   GridForm.SuspendComboBoxFindSelectedIndexChangedEvent comboBoxFindSelectedIndexChangedEvent;
   try
   {
    using (new WaitCursor())
    {
     using (suspendGridCellValueNeeded = new GridForm.SuspendGridCellValueNeeded(dataGridView, this))
     {
      m_rsColumnName = string.Empty;
      m_rsFilterValue = string.Empty;

      comboBoxFindSelectedIndexChangedEvent = new GridForm.SuspendComboBoxFindSelectedIndexChangedEvent(
       toolStripComboBoxFind, this);
      using (comboBoxFindSelectedIndexChanged = comboBoxFindSelectedIndexChangedEvent)
      {
       toolStripComboBoxFind.ComboBox.Text = string.Empty;
       toolStripLabelFind.Text = ResourceManager.GetString("StringFilterFind", CultureInfo);

       HighlightFeaturesFromRows(m_rdictSelectedRowIndexRowId, HighlightType.kUnselect, true);
       m_rdictSelectedRowIndexRowId.Clear();
       dataGridView.Rows.Clear();

       m_pDataStorage.CurrentDataName.ClearFilterCondition();
       m_pDataStorage.CurrentDataName.CacheRowIds(null, null);

       SetFilterButtonState(FilterState.kInactive);

       ResetRows();

      }
     }
    }
   }
   catch (System.Exception e)
   {
    System.Diagnostics.Debug.WriteLine(e.Message);
   }
  }
  private FilterState CurrentFilterState
  {
   get
   {
    return m_currentFilterState;
   }
  }
  #endregion

  #region  General Protected Operations

  /// <summary>
  /// DataGridModule.GetHelpFileName yields a native character pointer, which is turned into a
  /// string for InvokeHelp with the data_grid topic.
  /// </summary>
  protected unsafe void Help()
  {
   Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp(new System.String(DataGridModule.GetHelpFileName()), "data_grid");
  }

  /// <summary>
  /// Follows the same clear, re-cache and ResetRows steps as ApplyFilter, with SetOrderBy applied
  /// to the current DataName first. The selection from before the sort is not kept; only rows in
  /// the implied selection are selected again.
  /// </summary>
  protected void OrderRows(string strColumnName, bool bAscending)
  {
   GridForm.SuspendGridCellValueNeeded suspendGridCellValueNeeded = null;
   using (new WaitCursor())
   {
    try
    {
     using (suspendGridCellValueNeeded = new GridForm.SuspendGridCellValueNeeded(dataGridView, this))
     {
      HighlightFeaturesFromRows(m_rdictSelectedRowIndexRowId, HighlightType.kUnselect, true);
      m_rdictSelectedRowIndexRowId.Clear();
      dataGridView.Rows.Clear();

      m_pDataStorage.CurrentDataName.SetOrderBy(strColumnName, bAscending);
      m_pDataStorage.CurrentDataName.CacheRowIds(null, null);

      ResetRows();
     }
    }
    catch (System.Exception e)
    {
     System.Diagnostics.Debug.WriteLine(e.Message);
    }
   }
  }

  /// <summary>
  /// Created on first use from the GridForm resources of this assembly.
  /// </summary>
  protected System.Resources.ResourceManager ResourceManager
  {
   get
   {
    if (null == m_pResourceManager)
    {
     m_pResourceManager = new System.Resources.ResourceManager("Autodesk.Gis.Map.DataGrid.UI.GridForm", this.GetType().Assembly);
    }
    return m_pResourceManager;
   }
  }

  /// <summary>
  /// Culture passed to every resource lookup; while it is null, ResourceManager uses the current UI
  /// culture.
  /// </summary>
  protected System.Globalization.CultureInfo CultureInfo
  {
   get
   {
    return m_pCultureInfo;
   }
   set
   {
    m_pCultureInfo = value;
   }
  }
  #endregion
  #endregion

  #region IDataStorageReactor Implementation
  /// <summary>
  /// Rebuilds the whole form only when the document that became current has a different database
  /// from the one shown; the same pointer changes nothing. Both grid handlers are detached during
  /// the rebuild.
  /// </summary>
  public unsafe void AcadDocumentBecameCurrent(AcDbDatabase* db)
  {
   GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = null;

   using (gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    GridForm.SuspendGridCellValueNeeded suspendGridCellValueNeeded = null;

    using (suspendGridCellValueNeeded = new GridForm.SuspendGridCellValueNeeded(dataGridView, this))
    {
     if (m_pDatabase != db)
     {
      m_pDatabase = db;

      ResetForm();
     }
    }
   }
  }

  public unsafe void AcadDocumentActivated(AcDbDatabase* db)
  {
  }

  public unsafe void AcadDocumentToBeDeactivated(AcDbDatabase* db)
  {
  }

  /// <summary>
  /// Drops the row of a feature about to be deleted. The row index is read while the RowId is still
  /// known, the row leaves the selection map, its RowId is cleared in the current DataName, and
  /// RowCount shrinks by one so the virtual grid requests values again. Features with no row in the
  /// current data are ignored.
  /// </summary>
  public unsafe void FeatureInstanceToBeDeleted(IGWSFeature *feat)
  {
   if (m_pDataStorage.CurrentDataName != null)
   {
    try
    {
     RowFeatureId rowFeatureId = m_pDataStorage.CurrentDataName.GetRowIdByFeature(feat) as RowFeatureId;
     if (rowFeatureId != null)
     {
      int nRow = m_pDataStorage.CurrentDataName.GetRowIndex(rowFeatureId);
      m_rdictSelectedRowIndexRowId.Remove(nRow);
      m_pDataStorage.CurrentDataName.ClearRowId(rowFeatureId);
      dataGridView.RowCount -= 1;
      dataGridView.Invalidate();
     }
    }
    catch (System.Exception e)
    {
     System.Diagnostics.Debug.WriteLine(e.Message);
    }
   }
  }

  /// <summary>
  /// Calls CacheClear on the changed feature's RowId and invalidates only that row, so its cells
  /// are requested again through CellValueNeeded.
  /// </summary>
  public unsafe void FeatureInstanceUpdated(IGWSFeature *feat)
  {
   if (m_pDataStorage.CurrentDataName != null)
   {
    try
    {
     RowFeatureId rowFeatureId = m_pDataStorage.CurrentDataName.GetRowIdByFeature(feat) as RowFeatureId;
     if (rowFeatureId != null)
     {
      rowFeatureId.CacheClear();
      dataGridView.InvalidateRow(m_pDataStorage.CurrentDataName.GetRowIndex(rowFeatureId));
     }
    }
    catch (System.Exception e)
    {
     System.Diagnostics.Debug.WriteLine(e.Message);
    }
   }
  }

  public unsafe void LayerSourceAdded(IGWS *gws, char *fsname)
  {
  }

  /// <summary>
  /// Removes the data name of a layer source about to go: it is taken out of the combo box,
  /// uninitialized, and removed from storage. The current pick is read before the removal, and if
  /// it was the removed name the pick is cleared.
  /// </summary>
  public unsafe void LayerSourceToBeRemoved(IGWS *gws, char *fsname)
  {
   DataName pDataName;

   using (GridForm.SuspendGridSelectionChangedEvent gridSelectionChangedEvent = new GridForm.SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    using (GridForm.SuspendGridCellValueNeeded suspendGridCellValueNeeded = new GridForm.SuspendGridCellValueNeeded(dataGridView, this))
    {
     DataName pCurrent = toolStripComboBoxData.SelectedItem;

     pDataName = m_pDataStorage.GetFeatureClassObject(fsname);
     if (null != pDataName)
     {
      toolStripComboBoxData.Remove(pDataName);
      pDataName.Uninitialize();
      m_pDataStorage.RemoveDataName(pDataName);

      if (pCurrent == pDataName)
      {
       toolStripComboBoxData.SelectedItem = null;
      }
     }
    }
   }
  }

  public unsafe void LayerSourceRemoved(IGWS *gws, char *fsname)
  {
  }

  /// <summary>
  /// Only extent and style modifications uninitialize the matching data name; other attributes
  /// leave it as it is.
  /// </summary>
  public unsafe void LayerSourceToBeModified(IGWS* gws, char* lsname, _EGwsLSAttributes modification)
  {
   if (modification == _EGwsLSAttributes.kEGwsLSExtent || modification == _EGwsLSAttributes.kEGwsLSStyle)
   {
    DataName pDataName = m_pDataStorage.GetFeatureClassObject(lsname);
    if (null != pDataName)
    {
     pDataName.Uninitialize();
    }
   }
  }

  public ConnectedEventHandler ConnectedDelegate
  {
   get { return _mConnectedDelegate; }
  }

  public DisconnectingEventHandler DisconnectingDelegate
  {
   get { return _mDisconnectingDelegate; }
  }

  public DisconnectedEventHandler DisconnectedDelegate
  {
   get { return _mDisconnectedDelegate; }
  }

  // DataStorage Events
  public LayerStorageToBeDeletedEventHandler
   LayerStorageToBeDeletedDelegate
  {
   get { return _mLayerStorageToBeDeletedDelegate; }
  }

  #endregion

  #region Reset Methods
  /// <summary>
  /// Forgets the shown data: source names, sort column, glow index and selection map, then rows
  /// before columns. Filter state and sort order are kept here and reset by ResetControls.
  /// </summary>
  protected void ResetDataView()
  {
   m_rsFeatureSourceName = null;
   m_rsSchemaName = null;
   m_rsClassTableName = null;
   m_nOldSuperGlowedRowIndex = -1;

   m_pSortedColumn = null;

   m_rdictSelectedRowIndexRowId.Clear();

   dataGridView.Rows.Clear();
   dataGridView.Columns.Clear();
  }

  /// <summary>
  /// Adds the filter state, sort order and combo box contents to ResetDataView; the find button
  /// image is set separately by ResetForm.
  /// </summary>
  protected void ResetControls()
  {
   ResetDataView();

   m_currentFilterState = FilterState.kInactive;
   m_sortOrder = SortOrder.None;

   toolStripComboBoxData.Clear();
  }

  /// <summary>
  /// Rebuilds everything for the active document. Controls are cleared, document reactors removed,
  /// the old DataStorage disposed and replaced, the active editor taken, and the data combo
  /// refilled. ImpliedSelectionChanged is then subscribed and the reactors added again. Exceptions
  /// are only logged, so a failure partway leaves the form partly reset.
  /// </summary>
  protected void ResetForm()
  {
   try
   {
    ResetControls();

    using (new WaitCursor())
    {
     RemoveDocumentReactors();

     if (m_pDataStorage != null)
      m_pDataStorage.Dispose();
     m_pDataStorage = new DataStorage();

     m_editor = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;

     SetFilterButtonState(FilterState.kInactive);

     if (m_pDataStorage.CacheDataNames())
     {
      DataName[] dataNames = m_pDataStorage.GetDataNames();
      if (null != dataNames)
      {
       toolStripComboBoxData.AddRange(dataNames);

       SelectData(m_rsFeatureSourceName, m_rsSchemaName, m_rsClassTableName, null);
      }
     }

     Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.ImpliedSelectionChanged +=
       new EventHandler(this.EditorEvent_ImpliedSelectionChanged);

     AddDocumentReactors();
    }
   }
   catch (System.Exception e)
   {
    System.Diagnostics.Debug.WriteLine(e.Message);
   }
  }

  /// <summary>
  /// In virtual mode, setting RowCount creates that many rows whose values come from
  /// CellValueNeeded. After the total label updates, rows in the implied selection are selected
  /// again, so the drawing's selection stays visible after a filter or sort.
  /// </summary>
  protected void ResetRows()
  {
   dataGridView.RowCount = m_pDataStorage.GetRowIdsCount();
   UpdateTotalRowsControl();

   SelectRowsFromSelectionSet(null, true);
  }
  #endregion

  #region IDisposable Implementation
  /// <summary>
  /// ReleaseManagedResources runs only on an explicit dispose, and base.Dispose sits in finally so
  /// the control is disposed even if releasing throws.
  /// </summary>
  protected override void Dispose(bool bDisposing)
  {
   if (bDisposing)
   {
    try
    {
     ReleaseManagedResources();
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
  #endregion

  #region SuspendEvent Class Definition

  #region SuspendGridSelectionChangedEvent
  /// <summary>
  /// Detaches dataGridView_SelectionChanged for the life of a using block. The static
  /// m_GlobalSuspended flag lets only the outermost instance act. A nested instance, such as the
  /// one in SelectRowsFromSelectionSet called from EditorEvent_SelectionAdded, finds the flag set
  /// and does nothing, so the handler is removed and added back exactly once. Being static, the
  /// flag is shared by every GridForm. Removing a freshly made delegate works because delegates
  /// compare equal by target and method.
  /// </summary>
  private class SuspendGridSelectionChangedEvent : System.IDisposable
  {
   private System.Windows.Forms.DataGridView m_dataGridView;
   private GridForm m_form;
   private bool m_thisSuspended;
   private static bool m_GlobalSuspended = false;

   private SuspendGridSelectionChangedEvent() { }

   public SuspendGridSelectionChangedEvent(System.Windows.Forms.DataGridView dataGridView, GridForm form)
   {
    m_dataGridView = dataGridView;
    m_form = form;
    if (!m_GlobalSuspended)
    {
     m_GlobalSuspended = true;
     m_thisSuspended = true;
     m_dataGridView.SelectionChanged -= new System.EventHandler(m_form.dataGridView_SelectionChanged);
    }
   }

   /// <summary>
   /// Reattaches only if this instance did the detaching, and clears both flags so a later instance
   /// can detach again.
   /// </summary>
   private void SetActive()
   {
    if (m_thisSuspended)
    {
     m_GlobalSuspended = false;
     m_thisSuspended = false;
     m_dataGridView.SelectionChanged += new System.EventHandler(m_form.dataGridView_SelectionChanged);
    }

   }

   protected virtual void Dispose(bool bDisposing)
   {
    if (bDisposing)
    {
     SetActive();
    }
   }

   #region IDisposable Members
   public void Dispose()
   {
    Dispose(true);
    System.GC.SuppressFinalize(this);
   }
   #endregion
  }
  #endregion

  #region SuspendGridCellValueNeeded
  /// <summary>
  /// Detaches dataGridView_CellValueNeeded while rows and columns are rebuilt. It keeps no flag:
  /// each instance removes the handler when built and adds one subscription when disposed.
  /// </summary>
  private class SuspendGridCellValueNeeded : System.IDisposable
  {
   private System.Windows.Forms.DataGridView m_dataGridView;
   private GridForm m_form;

   private SuspendGridCellValueNeeded() { }

   public SuspendGridCellValueNeeded(System.Windows.Forms.DataGridView dataGridView, GridForm form)
   {
    m_dataGridView = dataGridView;
    m_form = form;

    m_dataGridView.CellValueNeeded -= new System.Windows.Forms.DataGridViewCellValueEventHandler(m_form.dataGridView_CellValueNeeded);
   }

   private void SetActive()
   {

    m_dataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(m_form.dataGridView_CellValueNeeded);
   }

   protected virtual void Dispose(bool bDisposing)
   {
    if (bDisposing)
    {
     SetActive();
    }
   }

   #region IDisposable Members
   public void Dispose()
   {
    Dispose(true);
    System.GC.SuppressFinalize(this);
   }
   #endregion
  }
  #endregion

  #region SuspendCurrentRowTextChangedEvent
  /// <summary>
  /// Detaches the row box's TextChanged handler while UpdateCurrentRowControl writes the box, so
  /// the write is not read back as a jump request.
  /// </summary>
  private class SuspendCurrentRowTextChangedEvent : System.IDisposable
  {
   private System.Windows.Forms.ToolStripTextBox m_textBox;
   private GridForm m_form;

   private SuspendCurrentRowTextChangedEvent() { }

   public SuspendCurrentRowTextChangedEvent(System.Windows.Forms.ToolStripTextBox textBox, GridForm form)
   {
    m_textBox = textBox;
    m_form = form;

    m_textBox.TextChanged -= new System.EventHandler(m_form.toolStripTextBoxRow_TextChanged);
   }

   private void SetActive()
   {
    m_textBox.TextChanged += new System.EventHandler(m_form.toolStripTextBoxRow_TextChanged);
   }

   protected virtual void Dispose(bool bDisposing)
   {
    if (bDisposing)
    {
     SetActive();
    }
   }

   #region IDisposable Members
   public void Dispose()
   {
    Dispose(true);
    System.GC.SuppressFinalize(this);
   }
   #endregion
  }
  #endregion

  #region SuspendComboBoxFindSelectedIndexChangedEvent
  /// <summary>
  /// Detaches the find combo's SelectedIndexChanged handler while RemoveFilter clears the combo's
  /// text.
  /// </summary>
  private class SuspendComboBoxFindSelectedIndexChangedEvent : System.IDisposable
  {
   private System.Windows.Forms.ToolStripComboBox m_comboBox;
   private GridForm m_form;

   private SuspendComboBoxFindSelectedIndexChangedEvent() { }

   public SuspendComboBoxFindSelectedIndexChangedEvent(System.Windows.Forms.ToolStripComboBox comboBox, GridForm form)
   {
    m_comboBox = comboBox;
    m_form = form;

    m_comboBox.SelectedIndexChanged -= new System.EventHandler(m_form.toolStripComboBoxFind_SelectedIndexChanged);
   }

   private void SetActive()
   {
    m_comboBox.SelectedIndexChanged += new System.EventHandler(m_form.toolStripComboBoxFind_SelectedIndexChanged);
   }

   protected virtual void Dispose(bool bDisposing)
   {
    if (bDisposing)
    {
     SetActive();
    }
   }

   #region IDisposable Members
   public void Dispose()
   {
    Dispose(true);
    System.GC.SuppressFinalize(this);
   }
   #endregion
  }
  #endregion

  #endregion
 }
 
}
