using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.DataGrid.UI
{
public unsafe partial class JoinsForm
{
	//Joins being edited; the workspace's list is replaced on Commit
	private List<Gws.Join> m_Joins;
	//Feature source whose joins are shown (null: all)
	private string m_rsFeatureSourceName;

	internal JoinsForm(string rsFeatureSourceName, string rsClassName)
	{
		m_rsFeatureSourceName = rsFeatureSourceName;
		m_QualifiedExtensionNames = new ArrayList();
		m_Joins = new List<Gws.Join>();
		foreach (Gws.Join join in Workspace.Joins)
			m_Joins.Add(join.Clone());
		InitializeComponent();
		FinishInitialization();
		PopulateGrid(null);
		// Mono's grid keeps no values in its new row, so the placeholder row is an ordinary row.
		GridViewData.AllowUserToAddRows = false;
		GridViewData.Rows.Add();
		AddDummyRow();
	}

	private static Gws.Workspace Workspace
	{
		get { return Gws.Workspace.From(IGWS.Current); }
	}

	private Gws.Join JoinOfRow(int iRow)
	{
		if (iRow < 0 || iRow >= m_QualifiedExtensionNames.Count)
			return null;
		QualifiedExtensionName name = (QualifiedExtensionName)m_QualifiedExtensionNames[iRow];
		return m_Joins.Find(j => j.FeatureSource == name.FeatureSourceName && j.Alias == name.ExtensionName);
	}

	/// <summary>
	/// One row per join being edited: alias, then its properties.
	/// </summary>
	protected void DisplayExistingJoins(GWSQualifiedName* SelectedTable)
	{
		foreach (Gws.Join join in m_Joins)
		{
			if (m_rsFeatureSourceName != null && !string.Equals(join.FeatureSource, m_rsFeatureSourceName, StringComparison.OrdinalIgnoreCase))
				continue;
			int iRow = GridViewData.Rows.Add();
			m_isActive++;
			GridViewData.Rows[iRow].Cells[0].Value = join.Alias;
			for (int i = 0; i < join.Properties.Count && i + 1 < GridViewData.ColumnCount; i++)
				GridViewData.Rows[iRow].Cells[i + 1].Value = join.Properties[i];
			m_isActive--;
			m_QualifiedExtensionNames.Add(new QualifiedExtensionName(join.FeatureSource, join.Alias));
		}
	}

	/// <summary>
	/// Starts a new join in a row above the placeholder row.
	/// </summary>
	protected void ProcessAddNewJoin()
	{
		if (m_iNewRow != -1)
			return;
		int iRow = GridViewData.RowCount - 1;
		GridViewData.Rows.Insert(iRow, 1);
		// Rows without a join (such as the placeholder) have an incomplete name, so names and rows stay aligned.
		while (m_QualifiedExtensionNames.Count < iRow)
			m_QualifiedExtensionNames.Add(new QualifiedExtensionName((string)null));
		m_QualifiedExtensionNames.Insert(iRow, new QualifiedExtensionName((string)null));
		m_iNewRow = iRow;
		SetNextCurrentField(iRow, 1);
	}

	/// <summary>
	/// Creates the join of a row once its join and to properties are complete; the alias defaults
	/// to "Join" and a number.
	/// </summary>
	protected bool CreateNewJoin(int iRow)
	{
		QualifiedClassPropertyName first = new QualifiedClassPropertyName(Convert.ToString(GridViewData.Rows[iRow].Cells[1].Value));
		QualifiedClassPropertyName to = new QualifiedClassPropertyName(Convert.ToString(GridViewData.Rows[iRow].Cells[2].Value));
		if (!first.IsComplete || !to.IsComplete)
		{
			SetErrorText("StringInvalidProperty", iRow, first.IsComplete ? 2 : 1);
			return false;
		}
		string alias = Convert.ToString(GridViewData.Rows[iRow].Cells[0].Value);
		if (string.IsNullOrEmpty(alias))
		{
			alias = "Join" + (m_Joins.Count + 1);
			SetCellValue(GridViewData.Rows[iRow].Cells[0], alias);
		}
		if (m_Joins.Exists(j => j.FeatureSource == first.FeatureSourceName && j.Alias == alias))
		{
			SetErrorText("StringDuplicateJoin", iRow, 0);
			return false;
		}
		Gws.Join join = new Gws.Join { FeatureSource = first.FeatureSourceName, Alias = alias };
		join.Properties.Add(first.ToString());
		join.Properties.Add(to.ToString());
		m_Joins.Add(join);
		m_QualifiedExtensionNames[iRow] = new QualifiedExtensionName(join.FeatureSource, alias);
		m_iNewRow = -1;
		return true;
	}

	/// <summary>
	/// Adds the property typed in an "and" cell to the row's join.
	/// </summary>
	protected bool AddMoreContent(int iRow, int iCol)
	{
		Gws.Join join = JoinOfRow(iRow);
		QualifiedClassPropertyName name = new QualifiedClassPropertyName(Convert.ToString(GridViewData.Rows[iRow].Cells[iCol].Value));
		if (join == null || !name.IsComplete)
		{
			SetErrorText("StringInvalidProperty", iRow, iCol);
			return false;
		}
		join.Properties.Add(name.ToString());
		m_iNewColumn = -1;
		return true;
	}

	protected bool IsColumnDefined(int iRow, int iCol)
	{
		Gws.Join join = JoinOfRow(iRow);
		return join != null && iCol - 1 < join.Properties.Count;
	}

	/// <summary>
	/// Replaces a property of the row's join with the cell's new value.
	/// </summary>
	protected void UpdateJoin(int iRow, int iCol)
	{
		Gws.Join join = JoinOfRow(iRow);
		QualifiedClassPropertyName name = new QualifiedClassPropertyName(Convert.ToString(GridViewData.Rows[iRow].Cells[iCol].Value));
		// A row without a join (the placeholder row, whose label is written here too) has nothing to update.
		if (join == null)
			return;
		if (!name.IsComplete)
		{
			SetErrorText("StringInvalidProperty", iRow, iCol);
			return;
		}
		join.Properties[iCol - 1] = name.ToString();
	}

	/// <summary>
	/// Renames the row's join to the alias cell's new text.
	/// </summary>
	protected void RenameJoin(int iRow)
	{
		Gws.Join join = JoinOfRow(iRow);
		string alias = Convert.ToString(GridViewData.Rows[iRow].Cells[0].Value);
		if (join == null || string.IsNullOrEmpty(alias))
			return;
		join.Alias = alias;
		((QualifiedExtensionName)m_QualifiedExtensionNames[iRow]).ExtensionName = alias;
	}

	/// <summary>
	/// Deletes the joins of the selected rows; the placeholder row stays.
	/// </summary>
	protected void ProcessDeleteJoin(DataGridViewSelectedRowCollection rows)
	{
		List<int> indexes = new List<int>();
		foreach (DataGridViewRow row in rows)
			if (row.Index < GridViewData.RowCount - 1)
				indexes.Add(row.Index);
		indexes.Sort();
		indexes.Reverse();
		foreach (int iRow in indexes)
		{
			Gws.Join join = JoinOfRow(iRow);
			if (join != null)
				m_Joins.Remove(join);
			if (iRow == m_iNewRow)
				m_iNewRow = -1;
			if (iRow < m_QualifiedExtensionNames.Count)
				m_QualifiedExtensionNames.RemoveAt(iRow);
			GridViewData.Rows.RemoveAt(iRow);
		}
	}

	/// <summary>
	/// Redraws the layers of the joined feature classes of the selected rows.
	/// </summary>
	protected void ProcessNewLayers(DataGridViewSelectedRowCollection rows)
	{
		foreach (DataGridViewRow row in rows)
		{
			Gws.Join join = JoinOfRow(row.Index);
			if (join == null)
				continue;
			QualifiedClassPropertyName first = new QualifiedClassPropertyName(join.Properties[0]);
			Workspace.ModifyLayerSource(first.ClassName, _EGwsLSAttributes.kEGwsLSStyle);
		}
	}

	/// <summary>
	/// The joins being edited become the workspace's joins.
	/// </summary>
	protected void Commit()
	{
		Workspace.Joins.Clear();
		Workspace.Joins.AddRange(m_Joins);
	}

	/// <summary>
	/// The edits are dropped; the workspace keeps its joins.
	/// </summary>
	protected void RollBack()
	{
		m_Joins.Clear();
	}
}
}
