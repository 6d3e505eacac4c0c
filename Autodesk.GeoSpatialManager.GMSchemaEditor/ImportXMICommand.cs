/*
 * Command that imports by running an ImportXMIVisitor over the source item and keeps the visitor's
 * Target as its result. It is never undoable, so Undo and Redo just return false.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    internal class ImportXMICommand : Command
    {
        #region Fields (3) 
        private Item _sourceItem;
        private Item _target;
        private IVisitor _visitor;
        #endregion Fields 

        #region Constructors (2) 
        public ImportXMICommand(Item sourceItem)
		{
            this._sourceItem = sourceItem;
            this._target = null;
            // Each command owns its visitor. The copy constructor clones it so a cloned command
            // does not share visitor state.
            this._visitor = new ImportXMIVisitor();
        }

		public ImportXMICommand(ImportXMICommand preCommand)
		{
            this._sourceItem = preCommand._sourceItem;
            this._target = preCommand._target;
            this._visitor = preCommand._visitor.Clone();
        }
		#endregion Constructors 

        #region Methods (7) 
        // Public Methods (7) 

        public Command Clone()
		{
            return new ImportXMICommand(this);
        }

		public bool Execute(bool isForground, params object[] args)
		{
            bool retval = false;

            if (isForground)
            {
                // The arguments go to the visitor unchanged; only the operator mode differs
                // between foreground and background runs.
                retval = this._sourceItem.Accept(this._visitor, OperatorMode.EXECUTE_FOREGROUND, args);
            }
            else
            {
                retval = this._sourceItem.Accept(this._visitor, OperatorMode.EXECUTE_BACKGROUND, args);
            }
            // Read after every run, successful or not, so Target reflects the latest Accept.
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
