/*
 * Wraps a DeleteVisitor, built from the IGWS object passed in, so an item can be deleted through
 * the Command interface. Unlike the connect commands, Target is the source item from construction
 * on and is never taken from the visitor. Undo and Redo always return false and Undoable is false,
 * so the command cannot be recorded on a CommandStack.
 */
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.ClientServices;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    class DeleteCommand : Command
    {
        private Item _sourceItem;
        private Item _target;
        private IVisitor _visitor;

        public DeleteCommand(IGWS gws, Item sourceItem)
        {
            _sourceItem = sourceItem;
            _target = sourceItem;
            _visitor = new DeleteVisitor(gws);
        }

        /// <summary>
        /// Copy constructor that shares both items and clones the visitor.
        /// </summary>
        public DeleteCommand(DeleteCommand preCommand)
        {
            this._sourceItem = preCommand._sourceItem;
            this._target = preCommand._target;
            this._visitor = preCommand._visitor.Clone();
        }

        #region Command Members

        public Command Clone()
        {
            return new DeleteCommand(this);
        }

        public bool Execute(bool isForground,
            params object[] args)
        {
            // The initial true is always replaced by the result of one of the two Accept calls.
            bool result = true;
            if (isForground)
            {
                result = _sourceItem.Accept(
                    _visitor, OperatorMode.EXECUTE_FOREGROUND,
                    args);
            }
            else
            {
                result = _sourceItem.Accept(
                    _visitor, OperatorMode.EXECUTE_BACKGROUND,
                    args);
            }
            
            return result;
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
            get { return _sourceItem; }
        }

        public Item Target
        {
            get { return _target; }
        }

        #endregion
    }
}
