/*
 * Command that imports by running an ImportXMLVisitor over the source item in foreground or
 * background mode and storing the visitor's Target afterwards. Undo and Redo do nothing and return
 * false.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    internal class ImportXMLCommand : Command
    {
		#region Fields (3) 
		private Item _sourceItem;
		private Item _target;
		/// <summary>
		/// Created per command; it performs the import and supplies Target.
		/// </summary>
		private IVisitor _visitor;
		#endregion Fields 
	
		#region Constructors (2) 
		public ImportXMLCommand(Item sourceItem)
		{
            this._sourceItem = sourceItem;
			this._target = null;
			this._visitor = new ImportXMLVisitor();
		}

		public ImportXMLCommand(ImportXMLCommand preCommand)
		{
            this._sourceItem = preCommand._sourceItem;
			this._target = preCommand._target;
			// Cloning the visitor keeps the copy's state apart from the original's.
			this._visitor = preCommand._visitor.Clone();
		}
		#endregion Constructors 

		#region Methods (7) 
		// Public Methods (7) 

		public Command Clone()
		{
			return new ImportXMLCommand(this);
		}

		public bool Execute(bool isForground, params object[] args)
		{
            bool retval = false;

            if (isForground)
            {
                retval = this._sourceItem.Accept(this._visitor, OperatorMode.EXECUTE_FOREGROUND, args);
            }
            else
            {
                retval = this._sourceItem.Accept(this._visitor, OperatorMode.EXECUTE_BACKGROUND, args);
            }
			// Taken after every run, whatever Accept returned.
			this._target = this._visitor.Target;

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
