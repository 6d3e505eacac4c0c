/*
 * Runs a Windows Forms dialog where each grid row edits one join. Column 0 holds an alias, columns
 * 1 and 2 use the join and to labels, and columns 3 onward are "and" properties; a read-only last
 * row holds a click-to-create prompt. PopulateGrid builds the columns and that prompt row. Clicks
 * and committed cell values go through DlgEntryPoint, which runs the step named by an EDlgAction,
 * while the m_isActive counter makes the value-changed handler ignore edits made by code. On
 * dispose the session is committed if OK was pressed and rolled back otherwise; defining DEBUG
 * keeps this file's Debug calls compiled.
 */
#define DEBUG

using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.DataGrid.UI
{

public unsafe partial class JoinsForm: System.Windows.Forms.Form
{
	private Button ButtonHelp;
	private Button ButtonCancel;
	private Button ButtonOK;
	private DataGridView GridViewData;
	private Label LabelBottomStatus;
	private Label LabelTopStatus;
	private ToolStrip toolStrip;
	private ToolStripButton ToolStripButtonAdd;
	private ToolStripButton ToolStripButtonDelete;
	/// <summary>
	/// Set only by the OK and Cancel handlers; DestroyDialog reads it to choose Commit or RollBack,
	/// so any close that skips OK ends in RollBack.
	/// </summary>
	private bool m_bDoCommit = false;
	private int m_numJoinsDefined = 0; // used to determine # of previously defined, otherwise new
	/// <summary>
	/// Column index of the property cell currently being added, or -1. The value-changed handler
	/// treats a change in this column as a new property, and CellLeave restores the placeholder
	/// there and resets it.
	/// </summary>
	private int m_iNewColumn = -1;
	private ToolStripButton ToolStripButtonLayer;
	/// <summary>
	/// When not -1, UpdateControlStatus disables the Add button and blanks the create prompt.
	/// </summary>
	private int m_iNewRow = -1;
	/// <summary>
	/// Indexed by grid row; a row at or past Count is treated as having no entry, which the paint
	/// handler reads as incomplete.
	/// </summary>
	private ArrayList m_QualifiedExtensionNames;
	/// <summary>
	/// Reentrancy counter; dataGridView_CellValueChanged acts only while it is zero, so values
	/// written inside DlgEntryPoint or SetCellValue don't start another action.
	/// </summary>
	private int m_isActive;
	private Container components;

	/// <summary>
	/// Names the step DlgEntryPoint runs; the grid handlers pick one from the clicked or changed
	/// column and the state of that row's join.
	/// </summary>
	private enum EDlgAction
	{
		kStartNewJoin,
		kStartNewPropery,
		kAddNewJoin,
		kAddNewProperty,
		kUpdateExistingJoin,
		kNewColumn,
		kRenameJoin
	}

	/// <summary>
	/// Runs from Dispose(true), so the commit or rollback happens when the form is disposed, not
	/// when it closes.
	/// </summary>
	private void DestroyDialog()
	{
		if (m_bDoCommit)
		{
			Commit();
		}
		else
		{
			RollBack();
		}
		if (components != null)
		{
			((IDisposable)components).Dispose();
		}
	}

	/// <summary>
	/// Holds m_isActive up for the whole step so that cell writes made here don't re-enter through
	/// the value-changed handler. A row or column of -1, as sent by the Add toolbar button, skips
	/// clearing the cell error.
	/// </summary>
	private void DlgEntryPoint(EDlgAction kAct, int iRow, int iCol)
	{
		this.m_isActive = this.m_isActive + 1;
		SetStatusLabel("");
		if (iRow >= 0 && iCol >= 0)
		{
			SetErrorText(null, iRow, iCol);
		}
		// Exceptions are written to debug output and swallowed, so the dialog stays open;
		// UpdateControlStatus is skipped when one is thrown.
		try
		{
			switch (kAct)
			{
				case EDlgAction.kStartNewJoin:
					this.ProcessAddNewJoin();
					break;
				case EDlgAction.kStartNewPropery:
					this.ProcessAddMoreContent(iRow, iCol);
					break;
				case EDlgAction.kAddNewJoin:
					// On success the changed cell turns dark green and a click-to-add cell goes
					// into column 3, the first "and" column.
					if (this.CreateNewJoin(iRow))
					{
						this.GridViewData.Rows[iRow].Cells[iCol].Style.ForeColor = this.NewJoinColor;
						this.AddPseudoButton(iRow, 3);
					}
					else
					{
					}
					break;
				case EDlgAction.kAddNewProperty:
					if (this.AddMoreContent(iRow, iCol))
					{
						this.GridViewData.Rows[iRow].Cells[iCol].Style.ForeColor = this.NewJoinColor;
						// The placeholder goes one column to the right; if that is past the last
						// column, AddPseudoButton appends a column first.
						this.AddPseudoButton(iRow, iCol + 1);
					}
					else
					{
					}
					break;
				case EDlgAction.kUpdateExistingJoin:
					this.UpdateJoin(iRow, iCol);
					break;
				case EDlgAction.kNewColumn:
					// Column 1 changed while column 2 is still empty, so the current cell moves on
					// to column 2 for input.
					this.GridViewData.Rows[iRow].Cells[iCol].Style.ForeColor = this.NewJoinColor;
					this.SetNextCurrentField(iRow, iCol + 1);
					break;
				case EDlgAction.kRenameJoin:
					this.RenameJoin(iRow);
					break;
			}
			this.UpdateControlStatus();
		}
		catch (Exception exception)
		{
			System.Diagnostics.Debug.WriteLine(exception.Message);
		}
		this.m_isActive = this.m_isActive - 1;
	}

	/// <summary>
	/// Returns true on every path. For example, a max property count of 3 gives 5 columns: alias,
	/// join, to and two "and" columns. m_numJoinsDefined is stored here because the paint handler
	/// uses it to tell earlier joins from ones added in this session.
	/// </summary>
	protected unsafe bool PopulateGrid(GWSQualifiedName* SelectedTable)
	{
		int colLen;
		// With existing joins the column count is the value from Module1.GetMaxJoinPropertyCount() plus 2. With none
		// there are 4 columns: alias, join, to and one "and".
		int numJoins = Module1.GetJoinCount();
		this.m_numJoinsDefined = numJoins;
		if (numJoins > 0)
		{
			colLen = Module1.GetMaxJoinPropertyCount() + 2;
		}
		else
		{
			colLen = 4;
		}
		this.BuildGridColumnsFromData(colLen);
		if (this.m_numJoinsDefined > 0)
		{
			this.DisplayExistingJoins(SelectedTable);
		}
		this.AddDummyRow();
		this.UpdateControlStatus();
		return true;
	}

	/// <summary>
	/// Clears the grid and creates exactly maxNumJointTable columns: a text box column at index 0
	/// and ComboTreeColumn for every later index. A count of 0 or less leaves the grid with no
	/// columns. Only each column's Name is set from the resource string.
	/// </summary>
	protected void BuildGridColumnsFromData(int maxNumJointTable)
	{
		this.GridViewData.Columns.Clear();
		ResourceManager manager = new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly);
		int index = 0;
		if (0 < maxNumJointTable)
		{
			do
			{
				string name;
				DataGridViewColumn column;
				switch (index)
				{
					case 0:
						column = new DataGridViewTextBoxColumn();
						name = manager.GetString("StringAliasLabel", CultureInfo.InvariantCulture);
						break;
					case 1:
						column = new ComboTreeColumn();
						name = manager.GetString("StringJoinLabel", CultureInfo.InvariantCulture);
						break;
					case 2:
						column = new ComboTreeColumn();
						name = manager.GetString("StringToLabel", CultureInfo.InvariantCulture);
						break;
					default:
						column = new ComboTreeColumn();
						name = manager.GetString("StringAndLabel", CultureInfo.InvariantCulture);
						break;
				}
				if (column != null)
				{
					this.GridViewData.Columns.Add(column);
					column.Name = name;
				}
				index++;
			}
			while (index < maxNumJointTable);
		}
	}

	/// <summary>
	/// Needs at least one row, since it writes to row RowCount - 1. Only column 1 gets a value, the
	/// create prompt, which matches the cell IsClickForNewJoinCell tests.
	/// </summary>
	protected void AddDummyRow()
	{
		string[] values = new string[this.GridViewData.ColumnCount];
		values[this.AddNewJoinLabelColumnIndex] = this.AddNewJoinLabel;
		this.GridViewData.Rows[this.GridViewData.RowCount - 1].SetValues(values);
		this.GridViewData.Rows[this.GridViewData.RowCount - 1].ReadOnly = true;
	}

	protected void FinishInitialization()
	{
		ResourceManager manager = new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly);
		this.Text = manager.GetString("StringTitle", CultureInfo.InvariantCulture);
		this.ToolStripButtonAdd.ToolTipText = manager.GetString("StringAddTooltip", CultureInfo.InvariantCulture);
		this.ToolStripButtonDelete.ToolTipText = manager.GetString("StringDeleteTooltip", CultureInfo.InvariantCulture);
		this.ToolStripButtonLayer.ToolTipText = manager.GetString("StringLayerTooltip", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// An index equal to the column count grows the grid by one "and" column first, so the
	/// placeholder can always be placed one step past the last property. The text goes in through
	/// SetCellValue so that no value-changed action fires.
	/// </summary>
	protected void AddPseudoButton(int iRowIndex, int iColumnIndex)
	{
		if (iColumnIndex == this.GridViewData.Columns.Count)
		{
			String str = new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly).GetString("StringAndLabel", CultureInfo.InvariantCulture);
			this.AppendNewColumn(str);
		}
		DataGridViewCell destination = this.GridViewData.Rows[iRowIndex].Cells[iColumnIndex];
		this.SetCellValue(destination, this.AddNewColumnLabel);
		destination.ReadOnly = true;
		destination.Selected = true;
	}
	/// <summary>
	/// Makes the placeholder cell editable and records its column, so the next committed value
	/// there is handled as kAddNewProperty.
	/// </summary>
	protected void ProcessAddMoreContent(int iRow, int iColumn)
	{
		DataGridViewCell cell = this.GridViewData.Rows[iRow].Cells[iColumn];
		cell.Selected = true;
		cell.ReadOnly = false;
		this.m_iNewColumn = iColumn;
	}
	/// <summary>
	/// formatStr is a resource key, not a format string; an empty key clears the label, and a key
	/// with no resource also gives an empty label. Update repaints at once, even before the current
	/// step returns.
	/// </summary>
	protected void SetStatusLabel(string formatStr, params object[] args)
	{
		string s = string.Empty;
		if (formatStr != string.Empty)
		{
			string format = new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly).GetString(formatStr, CultureInfo.InvariantCulture);
			if (format != null)
			{
				s = string.Format(format, args);
			}
		}
		this.LabelBottomStatus.Text = s;
		this.LabelBottomStatus.Update();
	}
	/// <summary>
	/// A null key clears the cell's error text; a non-empty error later makes the paint handler
	/// draw the exclamation icon. The asserts check only the upper bounds.
	/// </summary>
	protected void SetErrorText(string formatStr, int iRowIndex, int iColumnIndex)
	{
		string errorString;
		bool b = iRowIndex < this.GridViewData.RowCount;
		Debug.Assert(b);
		b = iColumnIndex < this.GridViewData.ColumnCount;
		Debug.Assert(b);
		DataGridViewCell cell = this.GridViewData.Rows[iRowIndex].Cells[iColumnIndex];
		errorString = string.Empty;
		if (null != formatStr)
		{
			errorString = new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly).GetString(formatStr, CultureInfo.InvariantCulture);
		}
		cell.ErrorText = errorString;
	}

	/// <summary>
	/// Column 1 of the last row is where AddDummyRow puts the create prompt.
	/// </summary>
	protected bool IsClickForNewJoinCell(int iRow, int iColumn)
	{
		return ((iColumn == 1) && (iRow == (this.GridViewData.RowCount - 1)));
	}
	/// <summary>
	/// True only for a data row, never the prompt row, whose cell text equals the same resource
	/// string AddNewColumnLabel writes.
	/// </summary>
	protected bool IsClickForNewContent(int iRow, int iColumn)
	{
		bool flag = false;
		if (iRow < (this.GridViewData.RowCount - 1))
		{
			string str = new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly).GetString("StringClickToAdd", CultureInfo.InvariantCulture);
			if ((this.GridViewData.Rows[iRow].Cells[iColumn].Value != null) && (string.Compare(str, this.GridViewData.Rows[iRow].Cells[iColumn].Value.ToString()) == 0))
			{
				flag = true;
			}
		}
		return flag;
	}

	protected void SetNextCurrentField(int iRowIndex, int iColumnIndex)
	{
		this.GridViewData.CurrentCell = this.GridViewData.Rows[iRowIndex].Cells[iColumnIndex];
		this.GridViewData.CurrentCell.ReadOnly = false;
		this.GridViewData.CurrentCell.Selected = true;
	}

	/// <summary>
	/// Wraps the write in the m_isActive guard so that setting a placeholder doesn't look like a
	/// user edit.
	/// </summary>
	protected void SetCellValue(DataGridViewCell cell, object value)
	{
		this.m_isActive = this.m_isActive + 1;
		cell.Value = value;
		this.m_isActive = this.m_isActive - 1;
	}

	/// <summary>
	/// A null resourceName draws a 16-pixel copy of the system exclamation icon, and only that copy
	/// is disposed here.
	/// </summary>
	protected void DrawIcon(int rowIndex, string resourceName)
	{
		int iconSize;
		Icon icon;
		if (resourceName != null)
		{
			icon = (Icon) new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly).GetObject(resourceName, CultureInfo.InvariantCulture);
		}
		else
		{
			icon = new Icon(SystemIcons.Exclamation, 0x10, 0x10);
		}
		Debug.Assert(icon != null);
		if (icon != null)
		{
			// Column -1 gives the row header, so the icon sits 2 pixels in from the header's right
			// edge.
			Rectangle cellDisplayRectangle = this.GridViewData.GetCellDisplayRectangle(-1, rowIndex, false);
			int rowHeight = this.GridViewData.Rows[rowIndex].Height;
			// Worked example: a 22-pixel row gives available 20, iconSize 16 and margin 3. A
			// 14-pixel row gives iconSize 12 and margin 1.
			int available = rowHeight - 2;
			if (0x10 < available)
			{
				iconSize = 0x10;
			}
			else
			{
				iconSize = available;
			}
			int margin = (rowHeight - iconSize) / 2;
			int offset;
			if (0 <= margin)
			{
				offset = margin;
			}
			else
			{
				offset = 0;
			}
			Rectangle iconRectangle = new Rectangle(cellDisplayRectangle.Right + (-2 - iconSize), cellDisplayRectangle.Top + offset, iconSize, iconSize);
			using (Graphics graphics = this.GridViewData.CreateGraphics())
			{
				graphics.DrawIcon(icon, iconRectangle);
			}
			if (resourceName == null)
			{
				icon.Dispose();
			}
		}
	}

	/// <summary>
	/// Also writes the create prompt into the last row, or clears it while m_iNewRow is set.
	/// </summary>
	protected void UpdateControlStatus()
	{
		this.ToolStripButtonAdd.Enabled = this.m_iNewRow == -1;
		AddNewJoinLabelCell.Value = (m_iNewRow==-1 ? AddNewJoinLabel : null);
	}

	protected void AppendNewColumn(string columnName)
	{
		DataGridViewColumn column = new ComboTreeColumn();
		column.ReadOnly = true;
		column.Name = columnName;
		GridViewData.Columns.Add(column);
	}

	/// <summary>
	/// Colour for cells added or changed in this session.
	/// </summary>
	protected Color NewJoinColor
	{
		get
		{
			return Color.DarkGreen;
		}
	}
	/// <summary>
	/// Has to agree with the hard-coded column 1 in IsClickForNewJoinCell.
	/// </summary>
	protected int AddNewJoinLabelColumnIndex
	{
		get
		{
			return 1;
		}
	}
	protected DataGridViewCell AddNewJoinLabelCell
	{
		get
		{
			return this.GridViewData.Rows[this.GridViewData.RowCount - 1].Cells[this.AddNewJoinLabelColumnIndex];
		}
	}
	protected string AddNewJoinLabel
	{
		get
		{
			return new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly).GetString("StringClickToCreate", CultureInfo.InvariantCulture);
		}
	}
	/// <summary>
	/// IsClickForNewContent matches cell text against this same string, so changing the key affects
	/// both.
	/// </summary>
	protected string AddNewColumnLabel
	{
		get
		{
			return new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly).GetString("StringClickToAdd", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Lays out the controls and hooks up the grid events. EditOnEnter opens a cell editor as soon
	/// as a cell is entered. ShowRowErrors is false, so the grid draws no row error glyph; the
	/// paint handler draws its own icon. Cancel also carries DialogResult.Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		DataGridViewCellStyle style = new DataGridViewCellStyle();
		DataGridViewCellStyle style2 = new DataGridViewCellStyle();
		DataGridViewCellStyle style3 = new DataGridViewCellStyle();
		ComponentResourceManager manager = new ComponentResourceManager(typeof(JoinsForm));
		this.ButtonHelp = new Button();
		this.ButtonCancel = new Button();
		this.ButtonOK = new Button();
		this.GridViewData = new DataGridView();
		this.LabelBottomStatus = new Label();
		this.LabelTopStatus = new Label();
		this.toolStrip = new ToolStrip();
		this.ToolStripButtonAdd = new ToolStripButton();
		this.ToolStripButtonDelete = new ToolStripButton();
		this.ToolStripButtonLayer = new ToolStripButton();
		((ISupportInitialize) this.GridViewData).BeginInit();
		this.toolStrip.SuspendLayout();
		base.SuspendLayout();
		this.ButtonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.ButtonHelp.Location = new Point(0x264, 0x120);
		this.ButtonHelp.Name = "ButtonHelp";
		this.ButtonHelp.Size = new Size(0x4b, 0x17);
		this.ButtonHelp.TabIndex = 0;
		this.ButtonHelp.Text = "Help";
		this.ButtonHelp.UseVisualStyleBackColor = true;
		this.ButtonHelp.Click += new EventHandler(this.ButtonHelp_Click);
		this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.ButtonCancel.DialogResult = DialogResult.Cancel;
		this.ButtonCancel.Location = new Point(0x213, 0x120);
		this.ButtonCancel.Name = "ButtonCancel";
		this.ButtonCancel.Size = new Size(0x4b, 0x17);
		this.ButtonCancel.TabIndex = 1;
		this.ButtonCancel.Text = "Cancel";
		this.ButtonCancel.UseVisualStyleBackColor = true;
		this.ButtonCancel.Click += new EventHandler(this.ButtonCancel_Click);
		this.ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.ButtonOK.Location = new Point(0x1c2, 0x120);
		this.ButtonOK.Name = "ButtonOK";
		this.ButtonOK.Size = new Size(0x4b, 0x17);
		this.ButtonOK.TabIndex = 2;
		this.ButtonOK.Text = "OK";
		this.ButtonOK.UseVisualStyleBackColor = true;
		this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
		this.GridViewData.AllowDrop = true;
		this.GridViewData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.GridViewData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		this.GridViewData.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
		this.GridViewData.BackgroundColor = SystemColors.Window;
		this.GridViewData.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
		style.Alignment = DataGridViewContentAlignment.MiddleLeft;
		style.BackColor = SystemColors.AppWorkspace;
		style.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		style.ForeColor = SystemColors.HighlightText;
		style.SelectionBackColor = SystemColors.Highlight;
		style.SelectionForeColor = SystemColors.HighlightText;
		style.WrapMode = DataGridViewTriState.True;
		this.GridViewData.ColumnHeadersDefaultCellStyle = style;
		this.GridViewData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
		style2.BackColor = SystemColors.Window;
		style2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		style2.ForeColor = SystemColors.ControlText;
		style2.SelectionBackColor = SystemColors.Highlight;
		style2.SelectionForeColor = SystemColors.HighlightText;
		style2.WrapMode = DataGridViewTriState.False;
		this.GridViewData.DefaultCellStyle = style2;
		this.GridViewData.EditMode = DataGridViewEditMode.EditOnEnter;
		this.GridViewData.EnableHeadersVisualStyles = false;
		this.GridViewData.Location = new Point(12, 0x38);
		this.GridViewData.Name = "GridViewData";
		style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
		style3.BackColor = SystemColors.AppWorkspace;
		style3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		style3.ForeColor = SystemColors.HighlightText;
		style3.SelectionBackColor = SystemColors.Highlight;
		style3.SelectionForeColor = SystemColors.HighlightText;
		style3.WrapMode = DataGridViewTriState.True;
		this.GridViewData.RowHeadersDefaultCellStyle = style3;
		this.GridViewData.RowsDefaultCellStyle.BackColor = SystemColors.ControlLightLight;
		this.GridViewData.AlternatingRowsDefaultCellStyle.BackColor = SystemColors.ControlLight;
		this.GridViewData.ShowEditingIcon = false;
		this.GridViewData.ShowRowErrors = false;
		this.GridViewData.Size = new Size(0x2a3, 0xe2);
		this.GridViewData.TabIndex = 4;
		this.GridViewData.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
		this.GridViewData.CellLeave += new DataGridViewCellEventHandler(this.dataGridView_CellLeave);
		this.GridViewData.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGridView_RowPostPaint);
		this.GridViewData.SelectionChanged += new EventHandler(this.dataGridView_SelectionChanged);
		this.GridViewData.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
		this.LabelBottomStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.LabelBottomStatus.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.LabelBottomStatus.Location = new Point(12, 0x125);
		this.LabelBottomStatus.Name = "LabelBottomStatus";
		this.LabelBottomStatus.Size = new Size(0x1b0, 13);
		this.LabelBottomStatus.TabIndex = 6;
		this.LabelBottomStatus.Text = "label1";
		this.LabelTopStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.LabelTopStatus.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.LabelTopStatus.Location = new Point(12, 9);
		this.LabelTopStatus.Name = "LabelTopStatus";
		this.LabelTopStatus.Size = new Size(0x2a6, 13);
		this.LabelTopStatus.TabIndex = 7;
		this.LabelTopStatus.Text = "label1";
		this.toolStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.toolStrip.AutoSize = false;
		this.toolStrip.CanOverflow = false;
		this.toolStrip.Dock = DockStyle.None;
		this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
		this.toolStrip.Items.AddRange(new ToolStripItem[] { this.ToolStripButtonAdd, this.ToolStripButtonDelete, this.ToolStripButtonLayer });
		this.toolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
		this.toolStrip.Location = new Point(12, 0x1c);
		this.toolStrip.Name = "toolStrip";
		base.ShowInTaskbar = false;
		this.toolStrip.RightToLeft = RightToLeft.No;
		this.toolStrip.Size = new Size(0x2a6, 0x19);
		this.toolStrip.TabIndex = 8;
		this.ToolStripButtonAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.ToolStripButtonAdd.Image = (Image) manager.GetObject("ToolStripButtonAdd.Image");
		this.ToolStripButtonAdd.ImageTransparentColor = Color.Magenta;
		this.ToolStripButtonAdd.Name = "ToolStripButtonAdd";
		this.ToolStripButtonAdd.Size = new Size(0x17, 0x16);
		this.ToolStripButtonAdd.Click += new EventHandler(this.ToolStripButtonAdd_Click);
		this.ToolStripButtonDelete.Image = (Image) manager.GetObject("ToolStripButtonDelete.Image");
		this.ToolStripButtonDelete.Name = "ToolStripButtonDelete";
		this.ToolStripButtonDelete.Size = new Size(0x17, 0x16);
		this.ToolStripButtonDelete.Click += new EventHandler(this.ToolStripButtonDelete_Click);
		this.ToolStripButtonLayer.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.ToolStripButtonLayer.Image = (Image) manager.GetObject("ToolStripButtonLayer.Image");
		this.ToolStripButtonLayer.ImageTransparentColor = Color.Magenta;
		this.ToolStripButtonLayer.Name = "ToolStripButtonLayer";
		this.ToolStripButtonLayer.Size = new Size(0x17, 0x16);
		this.ToolStripButtonLayer.Click += new EventHandler(this.ToolStripButtonLayer_Click);
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.Control;
		this.BackgroundImageLayout = ImageLayout.None;
		this.ClientSize = new Size(0x2bb, 0x13b);
		base.Controls.Add(this.toolStrip);
		base.Controls.Add(this.LabelTopStatus);
		base.Controls.Add(this.LabelBottomStatus);
		base.Controls.Add(this.GridViewData);
		base.Controls.Add(this.ButtonOK);
		base.Controls.Add(this.ButtonCancel);
		base.Controls.Add(this.ButtonHelp);
		this.ForeColor = SystemColors.ControlText;
		this.HelpButton = true;
		this.Icon = (Icon) manager.GetObject("$this.Icon");
		base.MinimumSize = new Size(400, 280);
		base.Name = "JoinsForm";
		((ISupportInitialize) this.GridViewData).EndInit();
		this.toolStrip.ResumeLayout(false);
		this.toolStrip.PerformLayout();
		base.ResumeLayout(false);
	}

	/// <summary>
	/// Runs only for data rows, not the prompt row. A complete join gets the "joins" icon if it
	/// existed when the grid was filled, or "joins grey" if it was added later. Any cell with error
	/// text, or any used feature source that is not connected, switches to the exclamation icon.
	/// </summary>
	private void dataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
	{
		int columnIndex;
		string featureSource;
		DataGridViewCell cell;
		QualifiedExtensionName extensionName;
		string iconName;
		bool isComplete;
		QualifiedClassPropertyName propertyName;
		bool drawIcon;
		ResourceManager manager;
		int lastRow = this.GridViewData.RowCount - 1;
		if (e.RowIndex < lastRow)
		{
			manager = new ResourceManager("Autodesk.Gis.Map.DataGrid.UI.JoinsForm", base.GetType().Assembly);
			if (e.RowIndex < this.m_QualifiedExtensionNames.Count)
			{
				extensionName = (QualifiedExtensionName) this.m_QualifiedExtensionNames[e.RowIndex];
			}
			else
			{
				extensionName = null;
			}
			isComplete = (null != extensionName) && extensionName.IsComplete;
			drawIcon = isComplete;
			if (isComplete)
			{
				if (e.RowIndex < this.m_numJoinsDefined)
				{
					iconName = "joins";
				}
				else
				{
					iconName = "joins grey";
				}
			}
			else
			{
				iconName = null;
			}
			columnIndex = 0;
			if (0 < this.GridViewData.ColumnCount)
			{
				do
				{
					cell = this.GridViewData.Rows[e.RowIndex].Cells[columnIndex];
					if (cell.Value != null)
					{
						if (isComplete)
						{
							featureSource = null;
							// Column 1 is checked against the join's own feature source, and
							// columns after 2... rather, columns above 1 are checked against the
							// source parsed from the cell text; column 0, the alias, is never
							// checked.
							if(columnIndex==1)
							{
								featureSource = extensionName.FeatureSourceName;
							}
							else if (columnIndex > 1)
							{
								propertyName = new QualifiedClassPropertyName(cell.Value.ToString());
								if (propertyName.IsComplete)
								{
									featureSource = propertyName.FeatureSourceName;
								}
							}
							if ((featureSource != null) && !Module1.IsFeatureSourceConnected(featureSource))
							{
								// Only iconName changes here while drawIcon stays true, so a
								// disconnected source shows the exclamation icon and a warning
								// tooltip.
								iconName = null;
								cell.ToolTipText = manager.GetString("StringWarningFSDiconnected", CultureInfo.InvariantCulture);
							}
						}
						if (cell.ErrorText != string.Empty)
						{
							drawIcon = true;
							iconName = null;
						}
					}
					columnIndex = columnIndex + 1;
				}
				while (columnIndex < this.GridViewData.ColumnCount);
			}
			if (drawIcon)
			{
				this.DrawIcon(e.RowIndex, iconName);
			}
		}
	}

	private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
	{
		if (e.RowIndex >= 0)
		{
			if (this.IsClickForNewJoinCell(e.RowIndex, e.ColumnIndex))
			{
				this.DlgEntryPoint(EDlgAction.kStartNewJoin, e.RowIndex, e.ColumnIndex);
			}
			else if (this.IsClickForNewContent(e.RowIndex, e.ColumnIndex))
			{
				this.DlgEntryPoint(EDlgAction.kStartNewPropery, e.RowIndex, e.ColumnIndex);
			}
		}
	}

	private void dataGridView_SelectionChanged(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Example: for a row whose join is incomplete, entering column 1 while column 2 is empty moves
	/// the cursor on with kNewColumn, and filling column 2 then runs kAddNewJoin. A row with no
	/// entry in m_QualifiedExtensionNames falls into each else branch, so column 0 becomes a rename
	/// and columns 1 and 2 an update.
	/// </summary>
	private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
	{
		if (this.m_isActive == 0)
		{
			switch (e.ColumnIndex)
			{
				case 0:
					if ((e.RowIndex < this.m_QualifiedExtensionNames.Count) && !((QualifiedExtensionName) this.m_QualifiedExtensionNames[e.RowIndex]).IsComplete)
					{
						if ((this.GridViewData.Rows[e.RowIndex].Cells[1].Value != null) && (this.GridViewData.Rows[e.RowIndex].Cells[2].Value != null))
						{
							this.DlgEntryPoint(EDlgAction.kAddNewJoin, e.RowIndex, e.ColumnIndex);
						}
					}
					else
					{
						this.DlgEntryPoint(EDlgAction.kRenameJoin, e.RowIndex, e.ColumnIndex);
					}
					break;
				case 1:
					if ((e.RowIndex < this.m_QualifiedExtensionNames.Count) && !((QualifiedExtensionName) this.m_QualifiedExtensionNames[e.RowIndex]).IsComplete)
					{
						if (this.GridViewData.Rows[e.RowIndex].Cells[2].Value != null)
						{
							this.DlgEntryPoint(EDlgAction.kAddNewJoin, e.RowIndex, e.ColumnIndex);
						}
						else
						{
							this.DlgEntryPoint(EDlgAction.kNewColumn, e.RowIndex, e.ColumnIndex);
						}
					}
					else
					{
						this.DlgEntryPoint(EDlgAction.kUpdateExistingJoin, e.RowIndex, e.ColumnIndex);
					}
					break;
				case 2:
					if ((e.RowIndex < this.m_QualifiedExtensionNames.Count) && !((QualifiedExtensionName) this.m_QualifiedExtensionNames[e.RowIndex]).IsComplete)
					{
						this.DlgEntryPoint(EDlgAction.kAddNewJoin, e.RowIndex, e.ColumnIndex);
					}
					else
					{
						this.DlgEntryPoint(EDlgAction.kUpdateExistingJoin, e.RowIndex, e.ColumnIndex);
					}
					break;
				default:
				{
					// Column 3 onward: a new property if this is the column being added or the row
					// has no property defined there, otherwise an update of the existing join.
					if ((this.m_iNewColumn == e.ColumnIndex) || !this.IsColumnDefined(e.RowIndex, e.ColumnIndex))
					{
						this.DlgEntryPoint(EDlgAction.kAddNewProperty, e.RowIndex, e.ColumnIndex);
					}
					else
					{
						this.DlgEntryPoint(EDlgAction.kUpdateExistingJoin, e.RowIndex, e.ColumnIndex);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Leaving the column being added puts the click-to-add placeholder back into that cell. In any
	/// other data cell past column 0, text that doesn't parse as a complete qualified property name
	/// is cleared.
	/// </summary>
	private void dataGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
	{
		this.SetStatusLabel(string.Empty, new Object[0]);
		if (e.ColumnIndex == this.m_iNewColumn)
		{
			this.m_iNewColumn = -1;
			this.AddPseudoButton(e.RowIndex, e.ColumnIndex);
		}
		else
		{
			int lastRow = this.GridViewData.RowCount - 1;
			if ((e.RowIndex < lastRow) && (e.ColumnIndex > 0))
			{
				DataGridViewCell cell = this.GridViewData.Rows[e.RowIndex].Cells[e.ColumnIndex];
				if (((cell.Value != null) && !new QualifiedClassPropertyName(cell.Value.ToString()).IsComplete))
				{
					// This write doesn't go through SetCellValue, so the value-changed handler
					// runs on it if no step is active.
					cell.Value = null;
				}
			}
		}
	}

	private void ButtonOK_Click(object sender, EventArgs e)
	{
		this.m_bDoCommit = true;
		base.DialogResult = DialogResult.OK;
		base.Close();
	}

	private void ButtonCancel_Click(object sender, EventArgs e)
	{
		this.m_bDoCommit = false;
		base.Close();
	}

	private void ToolStripButtonAdd_Click(object sender, EventArgs e)
	{
		this.DlgEntryPoint(EDlgAction.kStartNewJoin, -1, -1);
	}

	private void ToolStripButtonDelete_Click(object sender, EventArgs e)
	{
		// Refreshes the Add button and prompt after the selected rows are handled.
		this.ProcessDeleteJoin(this.GridViewData.SelectedRows);
		this.UpdateControlStatus();
	}

	private void ToolStripButtonLayer_Click(object sender, EventArgs e)
	{
		this.ProcessNewLayers(this.GridViewData.SelectedRows);
		this.UpdateControlStatus();
	}

	private void ButtonHelp_Click(object sender, EventArgs e)
	{
		// Opens the dialog's help topic, passing a string built from the help file name Module1
		// returns.
		Autodesk.AutoCAD.ApplicationServices.Application.InvokeHelp(new string(Module1.GetHelpFileName()), "joins_dialog_box.htm");
	}

	/// <summary>
	/// DestroyDialog sits in try/finally, so the base form is still disposed if Commit or RollBack
	/// throws.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			try
			{
				DestroyDialog();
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
}
}
