/*
 * Runs a FakeNewVisitor on an item and hands out the visitor's result as its Target. Execute
 * always uses foreground mode and drops both the flag and args; Clone returns null and the command
 * is never undoable.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class FakeNewCommand : Command
    {
        private Item source;
        private IVisitor visitor;

        public FakeNewCommand(Item item)
        {
            source = item;
            visitor = new FakeNewVisitor();
        }

        #region Command Members

        public Command Clone()
        {
            return null;
        }

        public bool Execute(bool is_foreground, params object[] args)
        {
            return source.Accept(visitor,
                OperatorMode.EXECUTE_FOREGROUND);
        }

        public bool Undoable
        {
            get { return false; }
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
            get { return source; }
        }

        public Item Target
        {
            // Each read sets the visitor item's InternalName to "fake", so Execute must have
            // produced an item first or this throws.
            get { 
                Item item = visitor.Target; 
                item.InternalName = "fake";
                return item;
            }
        }

        #endregion
    }
}
