/*
 * Edits existing tree nodes in place and keeps the prior state for undo and redo. On
 * EXECUTE_FOREGROUND each visit saves a copy of the node, then applies args through a
 * VisitorHelper edit method. UNDO and REDO both swap the node's current values with the saved
 * copy, so alternating calls flip between the two states. EXECUTE_BACKGROUND only logs and clears
 * modified flags. Undo and redo need an earlier foreground execute on this instance or a clone to
 * fill the saved field.
 */
using System;
using System.Text;
using Autodesk.Gis.Common.Io;
using Autodesk.Gis.Common.Xml;
using MAP_DATA_MODEL = Autodesk.Gis.Map.DataModel;
using EXCEPTION = Autodesk.Gis.Common.Exception;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	public class EditVisitor: BaseVisitor, IVisitor
	{
		/// <summary>
		/// Saved copies, one per node kind; each holds the state the node moves to on the next undo
		/// or redo.
		/// </summary>
		private Schema oldSchema;
		private DataStore oldDataStore;
		private FeatureClass oldClass;
		private Property oldProperty;
		private Service oldService;
		private SchemaFile oldFile;


		#region IVisitor Members

		/// <summary>
		/// The snapshots are shared by reference; each visit replaces a snapshot rather than
		/// changing it, so the two visitors do not alter each other's saved copies.
		/// </summary>
		public IVisitor Clone()
		{
			// Every saved snapshot is copied, so undo on a clone restores the same state.
			EditVisitor clone = new EditVisitor();
			clone.target = Target;
			clone.oldSchema = this.oldSchema;
			clone.oldDataStore = this.oldDataStore;
			clone.oldClass = this.oldClass;
			clone.oldProperty = this.oldProperty;
			clone.oldService = this.oldService;
			clone.oldFile = this.oldFile;

			return clone;
		}

		#endregion

		#region IVisitor Members

		public bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args)
		{
			switch (mode)
			{
				case OperatorMode.EXECUTE_FOREGROUND:
					// The snapshot is taken before EditDataStore changes the store, so
					// oldDataStore holds the pre-edit values.
					oldDataStore = Snapshot(store);
                    store = VisitorHelper.EditDataStore(store, args, false);
					GMErrorHandler.Instance().ConsoleWriteLine("Edit data store");
					break;
				case OperatorMode.EXECUTE_BACKGROUND:
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
					break;
				case OperatorMode.UNDO_FOREGROUND:
					// Undo and redo run the same swap: capture the current values, write the saved
					// ones back through EditDataStore, then keep the captured values for the
					// opposite step. Example: a store edited to "B" with "A" saved becomes "A"
					// with "B" saved.
					DataStore editedStore = Snapshot(store);
					VisitorHelper.EditDataStore(store, DataStoreArgs(oldDataStore), false);
					oldDataStore = editedStore;
					GMErrorHandler.Instance().ConsoleWriteLine("Detaching an existent schema");
					break;
				case OperatorMode.REDO_FOREGROUND:
					DataStore undoneStore = Snapshot(store);
					VisitorHelper.EditDataStore(store, DataStoreArgs(oldDataStore), false);
					oldDataStore = undoneStore;
					GMErrorHandler.Instance().ConsoleWriteLine("Attaching an existent schema");
					break;
				default:
					break;
			}
			// The target is set in every mode, including default, where nothing changed.
			target = store;
			return true;
		}

		public bool VisitFeatureClass(FeatureClass feature, OperatorMode mode, params object[] args)
		{
			switch (mode)
			{
				case OperatorMode.EXECUTE_FOREGROUND:
					// Clone(false) leaves out children, so the saved copy carries only the class's
					// own values.
					oldClass = feature.Clone(false);
                    feature = VisitorHelper.EditFeatureClass(feature, args, false);
                    feature.IsModified = true;
					break;
				case OperatorMode.EXECUTE_BACKGROUND:
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
                    // Background execution clears the modified flag, while every foreground mode
                    // sets it.
                    feature.IsModified = false;
					break;
				case OperatorMode.UNDO_FOREGROUND:
					FeatureClass editedClass = feature.Clone(false);
					feature.CopyFrom(oldClass);
					oldClass = editedClass;
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("Visitor.DetachProperty"));
                    feature.IsModified = true;
					break;
				// Redo copies the edited state back in and keeps the undone state for a later undo.
				case OperatorMode.REDO_FOREGROUND:
					FeatureClass undoneClass = feature.Clone(false);
					feature.CopyFrom(oldClass);
					oldClass = undoneClass;
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("Visitor.AttachProperty"));
                    feature.IsModified = true;
					break;
				default:
					break;
			}
			target = feature;
			return true;
		}

		public bool VisitFileBasedProvider(FileBasedProvider provider, OperatorMode mode, params object[] args)
		{
			return true;
		}

		public bool VisitProperty(Property property, OperatorMode mode, params object[] args)
		{
			switch (mode)
			{
				case OperatorMode.EXECUTE_FOREGROUND:
					oldProperty = property.Clone();
					property = VisitorHelper.EditProperty(property, args, false);
					property.IsModified = true;
					break;
				case OperatorMode.EXECUTE_BACKGROUND:
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitProperty.BackGround"));
					property.IsModified = false;
					break;
				case OperatorMode.UNDO_FOREGROUND:
					Property editedProperty = property.Clone();
					// CopyFrom writes the saved values into the same Property object, so
					// references to it held elsewhere in the tree stay valid.
					property.CopyFrom(oldProperty);
					oldProperty = editedProperty;
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitProperty.Undo"));
					property.IsModified = true;
					break;
				case OperatorMode.REDO_FOREGROUND:
					Property undoneProperty = property.Clone();
					property.CopyFrom(oldProperty);
					oldProperty = undoneProperty;
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitProperty.Redo"));
					property.IsModified = true;
					break;
				default:
					break;
			}
			target = property;
			return true;
		}

		public bool VisitRDBMSProvider(RDBMSProvider provider, OperatorMode mode, params object[] args)
		{
			return true;
		}

		public bool VisitSchema(Schema schema, OperatorMode mode, params object[] args)
		{
			switch (mode)
			{
				case OperatorMode.EXECUTE_FOREGROUND:
					oldSchema = schema.Clone(false);
					schema = VisitorHelper.EditSchema(schema, args, false);
					schema.IsModified = true;
					break;
				case OperatorMode.EXECUTE_BACKGROUND:
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("EditVisitor.BackgroundExe"));
					// Unlike the class and property visits, background execution of a schema calls
					// SetCascadModified(false) instead of setting IsModified.
					schema.SetCascadModified(false);
					break;
				case OperatorMode.UNDO_FOREGROUND:
					Schema editedSchema = schema.Clone(false);
					// Only the name and description are restored through Update; no other schema
					// values take part in the swap.
					schema.Update(oldSchema.Name, oldSchema.Description);
					oldSchema = editedSchema;
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitSchema.Undo"));
					schema.IsModified = true;
					break;
				case OperatorMode.REDO_FOREGROUND:
					Schema undoneSchema = schema.Clone(false);
					schema.Update(oldSchema.Name, oldSchema.Description);
					oldSchema = undoneSchema;
					GMErrorHandler.Instance().ConsoleWriteLine(LocalizedStrings.GetString("VisitSchema.Redo"));
					schema.IsModified = true;
					break;
				default:
					break;
			}
			target = schema;
			return true;
		}

		public bool VisitSchemaFile(SchemaFile file, OperatorMode mode, params object[] args)
		{
			return true;
		}

		public bool VisitService(Service service, OperatorMode mode, params object[] args)
		{

			return true;
		}

        public bool VisitSchemaFileHome(SchemaFileHome home, OperatorMode mode, params object[] args)
        {
            return true;
        }

        #endregion

		/// <summary>
		/// The store's values in the argument layout of VisitorHelper.EditDataStore.
		/// </summary>
		private static object[] DataStoreArgs(DataStore store)
		{
			// Eleven slots: name, password, description, coordinate system, the extent as MinX,
			// MinY, MaxX, MaxY, resolution, table space, and an empty final slot.
			return new object[] { store.Name, store.Password, store.Description, store.CoordinateSystem,
				store.MinX, store.MinY, store.MaxX, store.MaxY, store.Resolution, store.TableSpace, "" };
		}

		/// <summary>
		/// A detached copy of the store's values; having no parent, it is never indexed.
		/// </summary>
		private static DataStore Snapshot(DataStore store)
		{
			// The copy starts with a null connection and both flags false, then is filled through
			// EditDataStore with true as the last argument, where the visits pass false.
			return VisitorHelper.EditDataStore(new DataStore(null, store.Name, store.Description, null, false, false), DataStoreArgs(store), true);
		}
	}
}
