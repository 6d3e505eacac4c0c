/*
 * Runs an edit visitor on an item and, when the item exposes a command stack, records a copy of
 * itself there so the edit can be undone and redone. Foreground runs pass args, update Target and
 * push the copy on success; background runs pass no args and record nothing. Undo and Redo replay
 * the visitor on the same item in the undo or redo mode.
 */
namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class EditCommand : Command
    {
        private Item source;
        private Item target;
        private IVisitor visitor;

        public EditCommand(Item item)
        {
            source = item;
            target = item;
            visitor = new EditVisitor();
        }

        public EditCommand(Item item, IVisitor visitor) : this(item)
        {
            this.visitor = visitor;
        }

        #region Command Members

        public Command Clone()
        {
            // The clone shares this visitor instance instead of cloning it, so whatever the
            // visitor kept from the execute is there for the clone's Undo and Redo.
            return new EditCommand(source, visitor);
        }

        public bool Execute(bool is_foreground, params object[] args)
        {
            if (is_foreground)
            {
                bool success = source.Accept(visitor,
                OperatorMode.EXECUTE_FOREGROUND, args);
                target = visitor.Target;

                // Nothing is recorded after a failed edit or when the item has no stack, so the
                // stack's own Undoable check then always passes.
                if (success && Undoable)
                {
                    CommandStack stack = source.GetCommandStatck();
                    stack.AddCommand(Clone());
                }

                return success;
            }
            else
            {
                return source.Accept(visitor,
                OperatorMode.EXECUTE_BACKGROUND);
            }
        }

        public bool Undo()
        {
            return source.Accept(visitor, OperatorMode.UNDO_FOREGROUND);
        }

        public bool Redo()
        {
            return source.Accept(visitor, OperatorMode.REDO_FOREGROUND);
        }

        public bool Undoable
        {
            get
            {
                // Undoable depends only on whether the item returns a command stack; with a null
                // stack the edit still runs but is not recorded.
                CommandStack stack = source.GetCommandStatck();
                if (stack == null)
                {
                    return false;
                }
                return true;
            }
        }

        public Item Source
        {
            get { return source; }
        }

        public Item Target
        {
            get { return target; }
        }
        #endregion
    }
}
