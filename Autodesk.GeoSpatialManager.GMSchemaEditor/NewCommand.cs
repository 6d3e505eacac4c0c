/*
 * Command that creates an item by running a NewVisitor over the source. After a successful
 * foreground run it pushes a clone of itself onto the source's command stack. Undo and Redo call
 * Accept with the undo and redo foreground modes.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	using Autodesk.Gis.Fdo;
	using Autodesk.Gis.Fdo.Connections;
	using Autodesk.Gis.Fdo.Connections.Providers;
	using Autodesk.Gis.Fdo.SchemaBase.Schema;
	using Autodesk.Gis.Fdo.Models;
	using Autodesk.Gis.Fdo.SchemaBase.Schema.Feature;

	public class NewCommand : Command
	{
        #region Fields (3) 

		private Item source;
		private Item target;
		private IVisitor visitor;
		#endregion Fields 

		#region Constructors (2) 

		public NewCommand( Item item )
		{
			source = item;
			target = null;
			visitor = new NewVisitor();
		}

		public NewCommand( NewCommand pre )
		{
			source = pre.source;
			target = pre.target;
			visitor = pre.visitor.Clone();
		}
		#endregion Constructors 

        #region Methods (7) 
        // Public Methods (7) 

		public Command Clone()
		{
			return new NewCommand(this);
		}

		public bool Execute( bool is_foreground, params object[] args )
		{
			if( is_foreground )
			{
				bool retval = source.Accept( visitor, OperatorMode.EXECUTE_FOREGROUND, args );
				target = visitor.Target;
				
				// Undoable is true only when the source has a command stack, so items without one
				// are never recorded.
				if( retval && this.Undoable )
				{
					CommandStack cs = source.GetCommandStatck();
					// A clone is pushed, carrying the target and a copy of the visitor as they
					// stand after this run.
					cs.AddCommand(this.Clone());
				}
				return retval;
			}
			else
			{
				// Background runs drop args, leave Target unchanged and are not pushed onto the
				// stack.
				return source.Accept( visitor, OperatorMode.EXECUTE_BACKGROUND );
			}
		}

		public bool Undo()
		{
			return source.Accept( visitor, OperatorMode.UNDO_FOREGROUND );
		}

		public bool Redo()
		{
			return source.Accept( visitor, OperatorMode.REDO_FOREGROUND );
		}

        public bool Undoable
        {
            get
            {
				CommandStack cs = source.GetCommandStatck();
				if( cs == null ) return false;
				return true;
            }
        }

		public Item Source
		{
			get{ return source; }
		}

		public Item Target
		{
			get{ return target; }
		}
        #endregion Methods 
	}
}
