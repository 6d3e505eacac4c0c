/*
 * Command that saves the source item by running a SaveVisitor over it. Target is the source
 * itself, set at construction, and the command is never undoable.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using Autodesk.Gis.Fdo;
    using Autodesk.Gis.Fdo.SchemaBase.Schema;
    using Autodesk.Gis.Fdo.SchemaBase.Schema.Feature;

    public class SaveCommand : Command
    {
		#region Fields (3) 

		private Item _sourceItem;
		private Item _target;
		private IVisitor _visitor;
		#endregion Fields 

		#region Constructors (2) 

		public SaveCommand(Item sourceItem)
		{
            this._sourceItem = sourceItem;
			// Target never changes after this, since Execute does not read the visitor's Target.
			this._target = sourceItem;
			this._visitor = new SaveVisitor();
		}

		public SaveCommand(SaveCommand preCommand)
		{
			this._sourceItem = preCommand._sourceItem;
			this._target = preCommand._target;
			// The visitor is cloned so the copy keeps its own state.
			this._visitor = preCommand._visitor.Clone();
		}
		#endregion Constructors 

        #region Methods (7) 
        // Public Methods (7) 

		public Command Clone()
		{
			return new SaveCommand(this);
		}

		public bool Execute(bool isForground, params object[] args)
		{
			bool retval = false;

			if(isForground)
			{
				// Foreground and background differ only in the operator mode passed to Accept;
				// args go through unchanged.
				retval = this._sourceItem.Accept(this._visitor, OperatorMode.EXECUTE_FOREGROUND, args);
			}
			else
			{
				retval = this._sourceItem.Accept(this._visitor, OperatorMode.EXECUTE_BACKGROUND, args);
			}

			return retval;
		}

		public bool Undoable
		{
			get
			{
				return false;
			}
		}

		public bool Undo()
		{
			return false;
		}

		public bool Redo()
		{
			return false;
		}

		public Item Source
		{
			get
			{
				return this._sourceItem;
			}
		}

		public Item Target
		{
			get
			{
				return this._target;
			}
		}
        #endregion Methods 
    }
}
