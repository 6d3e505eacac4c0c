/*
 * Fills and acts on the schema list. RefreshSchemaBrowser reads the open connection of the
 * plug-in's feature source and maps each spatial context to a coordinate system. It then adds one
 * row per qualifying class and records the coordinate system each row started with.
 * AddClassesToMap takes the checked rows, asks the map for one new layer per row, then calls
 * RefreshAll.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.Commands;
using Autodesk.Gis.Fdo.Commands.Schema;
using Autodesk.Gis.Fdo.Commands.SpatialContext;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
    public partial class GenericBrowseSchemaControl
    {
        /// <summary>
        /// Lists the classes of the plug-in's feature source, one row per "schema:class", with the
        /// coordinate system of the class's spatial context. The image tells whether no, one or
        /// several map layers already show the class.
        /// </summary>
        protected virtual void RefreshSchemaBrowser()
        {
            // The embedded combo is taken off first, because the rows it covers are cleared below.
            RemoveComboBoxFromCell(_comboBox);
            // BeginUpdate stops a redraw per row; the finally pairs it with EndUpdate even on an
            // early return or an exception.
            listViewSchema.BeginUpdate();
            try
            {
                // The list is cleared before the connection check, so a missing or closed source
                // leaves an empty list.
                listViewSchema.Items.Clear();
                FeatureSource fs = (null == _plugin) ? null : CurrentMap.FindFeatureSource(_plugin.FeatureSourceName);
                if (null == fs || null == fs.Connection
                    || Autodesk.Gis.Fdo.Connections.ConnectionState.Open != fs.Connection.ConnectionState)
                {
                    return;
                }
                IConnection connection = fs.Connection;
                //
                // spatial context name -> coordinate system
                Hashtable contextCS = new Hashtable();
                using (IGetSpatialContexts cmdContexts = (IGetSpatialContexts)connection.CreateCommand(CommandType.GetSpatialContexts))
                using (ISpatialContextReader reader = cmdContexts.Execute())
                {
                    while (reader.ReadNext())
                    {
                        // The WKT is tried first. When there is no WKT or the library does not
                        // know it, the provider's own coordinate-system name is used, which may
                        // itself be null or empty.
                        string strCS = null;
                        string strWkt = reader.GetCoordinateSystemWkt();
                        if (!string.IsNullOrEmpty(strWkt))
                        {
                            strCS = DataConnectUtils.FdoWKTStringMapsToMentorCS(strWkt);
                        }
                        if (string.IsNullOrEmpty(strCS))
                        {
                            strCS = reader.GetCoordinateSystem();
                        }
                        // Indexer assignment: a repeated context name overwrites the earlier entry
                        // instead of throwing.
                        contextCS[reader.GetName()] = strCS;
                    }
                }
                //
                FeatureSchemaCollection schemas;
                using (IDescribeSchema cmdDescribe = (IDescribeSchema)connection.CreateCommand(CommandType.DescribeSchema))
                {
                    schemas = cmdDescribe.Execute();
                }
                foreach (FeatureSchema schema in schemas)
                {
                    foreach (ClassDefinition classDef in schema.Classes)
                    {
                        if (FeatureClassesOnly && ClassType.FeatureClass != classDef.ClassType)
                        {
                            continue;
                        }
                        if (ClassesWithIdentityOnly && 0 == classDef.IdentityProperties.Count)
                        {
                            continue;
                        }
                        // Row text and key take the form "schema:class", the same form compared
                        // with LayerSource.ClassName below and later passed to AddLayer.
                        string strClassName = schema.Name + ":" + classDef.Name;
                        string strCS = string.Empty;
                        FeatureClass featureClass = classDef as FeatureClass;
                        // Non-feature classes and feature classes without geometry get an empty
                        // coordinate system. An unknown context name gives null from the
                        // Hashtable, which becomes empty.
                        if (null != featureClass && null != featureClass.GeometryProperty)
                        {
                            strCS = (contextCS[featureClass.GeometryProperty.SpatialContextAssociation] as string) ?? string.Empty;
                        }
                        // Counts the layers already on this class and caps the image index at 2.
                        // For example, 3 layers give Math.Min(3, 2) = 2, the multi image.
                        int cLayers = 0;
                        foreach (LayerSource ls in fs.LayerSources)
                        {
                            if (ls.ClassName == strClassName)
                            {
                                cLayers++;
                            }
                        }
                        // image 0: class_used_none, 1: class_used_one, 2: class_used_multi
                        ListViewItem item = new ListViewItem(strClassName, Math.Min(cLayers, 2));
                        item.Name = strClassName;
                        item.ToolTipText = classDef.Description;
                        if (CoordinateSystemColumnVisible)
                        {
                            // The coordinate system is the first subitem only when the column is
                            // shown; AddClassesToMap reads SubItems[1] under the same condition.
                            item.SubItems.Add(strCS);
                        }
                        AddSubItems(item);
                        listViewSchema.Items.Add(item);
                        // Keyed by row text, so a refresh overwrites the value a class had before.
                        _fcToOriginalMentorCSName[strClassName] = strCS;
                    }
                }
            }
            finally
            {
                listViewSchema.EndUpdate();
                // Runs after EndUpdate on every path, including the early return for a closed
                // source.
                OnAddButtonUpdateState();
            }
        }

        /// <summary>
        /// Hands each checked class to the map as a new layer, in the coordinate system its cell
        /// shows, then re-reads the list so the images show the new layers.
        /// </summary>
        protected virtual void AddClassesToMap()
        {
            if (null == _plugin)
            {
                return;
            }
            RemoveComboBoxFromCell(_comboBox);
            string strFeatureSourceName = _plugin.FeatureSourceName;
            // The checked rows are copied before any layer is added.
            ArrayList checkedItems = new ArrayList(listViewSchema.CheckedItems);
            foreach (ListViewItem item in checkedItems)
            {
                string strClassName = item.Text;
                string strCS = string.Empty;
                // A hidden column, a missing subitem or a cell that shows _strCsUnknown passes an
                // empty coordinate system to AddLayer.
                if (CoordinateSystemColumnVisible && item.SubItems.Count > 1 && item.SubItems[1].Text != _strCsUnknown)
                {
                    strCS = item.SubItems[1].Text;
                }
                // The name is based on the text after the first colon: "S:Parcels" gives
                // "Parcels". With no colon, IndexOf gives -1, so the whole text is used.
                string strLayerName = LayerSourceHelper.GenerateUniqueName(strClassName.Substring(strClassName.IndexOf(':') + 1));
                CurrentMap.AddLayer(strFeatureSourceName, strLayerName, strClassName, strCS);
            }
            RefreshAll();
        }
    }
}
