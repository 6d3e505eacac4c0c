using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.Gis.Map.DataGrid.UI
{
 internal partial class GridForm
 {
  //Workspace the event handler is registered with
  private unsafe IGWS* m_pReactorGws;

  public GridForm()
  {
   InitializeComponent();
   m_rdictSelectedRowIndexRowId = new Dictionary<int, RowId>();
   m_pCultureInfo = System.Globalization.CultureInfo.CurrentUICulture;
   m_nOldSuperGlowedRowIndex = -1;
   _mConnectedDelegate = new ConnectedEventHandler(DataStorage_Connected);
   _mDisconnectingDelegate = new DisconnectingEventHandler(DataStorage_Disconnecting);
   _mDisconnectedDelegate = new DisconnectedEventHandler(DataStorage_Disconnected);
   _mLayerStorageToBeDeletedDelegate = new LayerStorageToBeDeletedEventHandler(DataStorage_LayerStorageToBeDeleted);
   dataGridView.DataError += new DataGridViewDataErrorEventHandler(dataGridView_DataError);
  }

  /// <summary>
  /// Typed text the grid cannot turn into the cell's value type is refused like a value the
  /// feature refuses: the reason is kept in the cell's ToolTipText and the edit is dropped.
  /// </summary>
  private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
  {
   if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Exception != null)
   {
    dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = e.Exception.Message;
    e.ThrowException = false;
    e.Cancel = false;
    dataGridView.CancelEdit();
   }
  }

  public GridForm(PaletteSet ps)
   : this()
  {
   m_ps = ps;
  }

  /// <summary>
  /// Builds a column for every non-geometry property of the data, in class order, and lists
  /// them in the find combo. Identity and read-only properties give read-only columns.
  /// </summary>
  protected unsafe bool BuildGridColumnsFromData(DataName dataName)
  {
   if (!dataName.Initialize())
    return false;
   toolStripComboBoxFind.Items.Clear();
   GisStringCollection* pNames = dataName.GetPropertyNames();
   try
   {
    foreach (string name in (List<string>)GisObjectHelper.Target((GisIDisposable*)pNames))
    {
     FdoPropertyDefinition* pDef;
     fixed (char* pName = name)
      pDef = dataName.GetPropertyDefinition(pName);
     FdoPropertyDefinition.Info info = FdoPropertyDefinition.GetInfo(pDef);
     Module1.ReleaseHandle((GisIDisposable*)pDef);
     if (info == null || info.IsGeometry)
      continue;
     DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
     column.Name = name;
     column.HeaderText = name;
     column.SortMode = DataGridViewColumnSortMode.Programmatic;
     column.ReadOnly = info.ReadOnly || info.IsIdentity;
     dataGridView.Columns.Add(column);
     toolStripComboBoxFind.Items.Add(name);
    }
   }
   finally
   {
    Module1.ReleaseHandle((GisIDisposable*)pNames);
   }
   return true;
  }

  /// <summary>
  /// Highlights, unhighlights or glows the features of the rows in the drawing, in one
  /// transaction that is committed when bCommit is set.
  /// </summary>
  protected void HighlightFeaturesFromRows(Dictionary<int, RowId> rdictRowIndexRowId, HighlightType highlight, bool bCommit)
  {
   DataName name = m_pDataStorage.CurrentDataName;
   if (name == null || rdictRowIndexRowId.Count == 0)
    return;
   using (Transaction trans = GridUtil.GetDb().TransactionManager.StartTransaction())
   {
    name.HighlightRowsGeometry(trans, rdictRowIndexRowId, highlight);
    if (bCommit)
     trans.Commit();
   }
  }

  /// <summary>
  /// Zooms the drawing to the extents of the selected rows' features.
  /// </summary>
  protected unsafe void ZoomToSelectedRows()
  {
   if (m_rdictSelectedRowIndexRowId.Count == 0)
    return;
   DataGridModule.s_bZoomInProgress = true;
   try
   {
    bool bAny = false;
    Extents3d all = new Extents3d();
    foreach (KeyValuePair<int, RowId> pair in m_rdictSelectedRowIndexRowId)
    {
     AcDbExtents ext;
     if (pair.Value != null && pair.Value.GetGeometryExtents(&ext))
     {
      Extents3d one = new Extents3d(new Point3d(ext.m_minX, ext.m_minY, ext.m_minZ), new Point3d(ext.m_maxX, ext.m_maxY, ext.m_maxZ));
      if (bAny)
       all.AddExtents(one);
      else
       all = one;
      bAny = true;
     }
    }
    if (bAny)
    {
     m_editor.Zoom(all);
     Autodesk.AutoCAD.ApplicationServices.Application.UpdateScreen();
    }
   }
   finally
   {
    DataGridModule.s_bZoomInProgress = false;
   }
  }

  /// <summary>
  /// Registers the form's event handler with the workspace: the form's handle goes in the
  /// handler's three root slots.
  /// </summary>
  protected unsafe void AddDocumentReactors()
  {
   if (m_pEventReactor != null || m_pDataStorage == null || m_pDataStorage.Gws() == null)
    return;
   Gws.EventTable table = new Gws.EventTable();
   table.Connected = &Module1.NotifyConnected;
   table.Disconnecting = &Module1.NotifyDisconnecting;
   table.Disconnected = &Module1.NotifyDisconnected;
   table.LayerStorageDeleting = &Module1.NotifyLayerStorageDeleting;
   table.LayerSourceRemoving = &Module1.OnLayerSourceRemoving;
   table.LayerSourceModifying = &Module1.OnLayerSourceModifying;
   table.LayerSourceModified = &Module1.OnLayerSourceModified;
   table.FeatureInserted = &Module1.OnFeatureInserted;
   table.FeatureUpdated = &Module1.OnFeatureUpdated;
   table.FeatureDeleting = &Module1.OnFeatureDeleting;
   table.GwsClosing = &Module1.OnGwsClosing;
   table.ItemModified = &Module1.OnItemModified;
   table.BeginSave = &Module1.OnBeginSave;
   m_pEventReactor = DGEventHandler.Create(table);
   foreach (IntPtr p in new IntPtr[] { (IntPtr)(&m_pEventReactor->m_beginSaveRoot), (IntPtr)(&m_pEventReactor->m_itemModifiedRoot), (IntPtr)(&m_pEventReactor->m_gwsRoot) })
   {
    GcHandleSlot* slot = (GcHandleSlot*)p;
    Module1.AllocGcHandle(slot);
    Module1.SetGcHandleTarget(slot, this);
   }
   m_pReactorGws = m_pDataStorage.Gws();
   Module1.AddRefInterface((GisIDisposable*)m_pReactorGws);
   Gws.Workspace.From(m_pReactorGws).AddHandler(m_pEventReactor);
  }

  protected unsafe void RemoveDocumentReactors()
  {
   if (m_pEventReactor == null)
    return;
   Gws.Workspace.From(m_pReactorGws).RemoveHandler(m_pEventReactor);
   Module1.ReleaseHandle((GisIDisposable*)m_pReactorGws);
   m_pReactorGws = null;
   Module1.FreeGcHandle((GcHandleSlot*)&m_pEventReactor->m_beginSaveRoot);
   Module1.FreeGcHandle((GcHandleSlot*)&m_pEventReactor->m_itemModifiedRoot);
   Module1.FreeGcHandle((GcHandleSlot*)&m_pEventReactor->m_gwsRoot);
   DGEventHandler.Destroy(m_pEventReactor);
   m_pEventReactor = null;
  }

  protected void ReleaseManagedResources()
  {
   try
   {
    Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.ImpliedSelectionChanged -=
      new EventHandler(this.EditorEvent_ImpliedSelectionChanged);
    RemoveDocumentReactors();
    if (m_pDataStorage != null)
     m_pDataStorage.Dispose();
    m_pDataStorage = null;
    if (components != null)
     components.Dispose();
   }
   catch (System.Exception e)
   {
    System.Diagnostics.Debug.WriteLine(e.Message);
   }
  }

  #region Connection events
  /// <summary>
  /// A newly connected source's classes and tables are added to the data combo.
  /// </summary>
  private void DataStorage_Connected(object sender, ConnectionEventArgs e)
  {
   foreach (DataName name in m_pDataStorage.AddFeatureSource(e.FeatureSourceName))
    toolStripComboBoxData.Add(name);
  }

  /// <summary>
  /// The source's names leave the combo and the storage; the view empties if one was shown.
  /// </summary>
  private unsafe void DataStorage_Disconnecting(object sender, ConnectionEventArgs e)
  {
   RemoveFeatureSourceNames(e.FeatureSourceName);
  }

  private void DataStorage_Disconnected(object sender, ConnectionEventArgs e)
  {
   UpdateTotalRowsControl();
  }

  private void DataStorage_LayerStorageToBeDeleted(object sender, ConnectionEventArgs e)
  {
   RemoveFeatureSourceNames(e.FeatureSourceName);
  }

  private unsafe void RemoveFeatureSourceNames(string rsFeatureSourceName)
  {
   List<DataName> names = new List<DataName>();
   fixed (char* pName = rsFeatureSourceName)
   {
    m_pDataStorage.GetFeatureClassObjects(pName, names);
    m_pDataStorage.GetDataTableObjects(pName, names);
   }
   using (new SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    using (new SuspendGridCellValueNeeded(dataGridView, this))
    {
     DataName pCurrent = toolStripComboBoxData.SelectedItem;
     foreach (DataName name in names)
     {
      if (pCurrent == name)
       toolStripComboBoxData.SelectedItem = null;
      toolStripComboBoxData.Remove(name);
      name.Uninitialize();
      m_pDataStorage.RemoveDataName(name);
     }
    }
   }
  }
  #endregion

  #region Workspace and drawing events
  /// <summary>
  /// After an extent or style change the layer's name was uninitialised; if it is shown, the grid
  /// is built again.
  /// </summary>
  public unsafe void LayerSourceModified(IGWS* gws, char* lsname, _EGwsLSAttributes modification)
  {
   DataName pDataName = m_pDataStorage.GetFeatureClassObject(lsname);
   if (pDataName != null && pDataName == m_pDataStorage.CurrentDataName)
   {
    using (new SuspendGridSelectionChangedEvent(dataGridView, this))
    {
     using (new SuspendGridCellValueNeeded(dataGridView, this))
     {
      ShowDataGrid(pDataName);
     }
    }
   }
  }

  /// <summary>
  /// A feature inserted in the shown class: the rows are cached again with the same filter and
  /// order, and the new count shown.
  /// </summary>
  public unsafe void FeatureInstanceInserted(IGWSFeature* feat)
  {
   DataName pCurrent = m_pDataStorage.CurrentDataName;
   if (pCurrent == null)
    return;
   Gws.Feature f = Gws.Workspace.From(feat);
   if (f.Source != pCurrent.FeatureSource || f.Class != pCurrent.ClassInfo)
    return;
   using (new SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    using (new SuspendGridCellValueNeeded(dataGridView, this))
    {
     m_rdictSelectedRowIndexRowId.Clear();
     dataGridView.Rows.Clear();
     pCurrent.ForceRecaching();
     pCurrent.CacheRowIds(null, null);
     ResetRows();
    }
   }
  }

  /// <summary>
  /// The workspace is closing: the handler is removed and the view and combo emptied.
  /// </summary>
  public unsafe void GWSToBeClosed(IGWS* pGws)
  {
   using (new SuspendGridSelectionChangedEvent(dataGridView, this))
   {
    using (new SuspendGridCellValueNeeded(dataGridView, this))
    {
     RemoveDocumentReactors();
     m_pDataStorage.CurrentDataName = null;
     ResetControls();
     m_pDataStorage.Discard();
    }
   }
  }

  /// <summary>
  /// A drawing object changed: the row of its feature reads its values again.
  /// </summary>
  public unsafe void ItemModified(AcDbObject* pItem, uint flags)
  {
   DataName pCurrent = m_pDataStorage.CurrentDataName;
   if (pCurrent == null)
    return;
   Gws.Feature f = pCurrent.Workspace.FindByEntity(new ObjectId(pItem->m_id));
   if (f == null)
    return;
   IGWSFeature* pFeat = GisObjectHelper.Create<IGWSFeature>(f);
   try
   {
    RowId id = pCurrent.GetRowIdByFeature(pFeat);
    if (id != null)
    {
     id.CacheClear();
     dataGridView.InvalidateRow(pCurrent.GetRowIndex(id));
    }
   }
   finally
   {
    Module1.ReleaseHandle((GisIDisposable*)pFeat);
   }
  }

  /// <summary>
  /// Before the drawing is saved, a cell being edited is written to its feature.
  /// </summary>
  public unsafe void beginSave(AcDbDatabase* pDb, char* pIntendedName)
  {
   if (dataGridView.IsCurrentCellInEditMode)
    dataGridView.EndEdit();
  }
  #endregion
 }
}
