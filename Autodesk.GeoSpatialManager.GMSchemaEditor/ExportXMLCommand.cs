/*
 * Wraps an ExportXMLVisitor in the Command interface so an export can be run on an item. Execute
 * visits the item in the mode picked by the flag, passes args through and stores the visitor's
 * Target, which is null until then. Undoable is false and Undo and Redo always return false, so an
 * export never enters a CommandStack.
 */
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.ClientServices;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    class ExportXMLCommand : Command
    {
        private Item _sourceItem;
        private Item _target;
        private IVisitor _visitor;

        public ExportXMLCommand(Item sourceItem)
        {
            _sourceItem = sourceItem;
            _target = null;
            _visitor = new ExportXMLVisitor();
        }

        /// <summary>
        /// Copy constructor: shares the items and clones the visitor.
        /// </summary>
        public ExportXMLCommand(ExportXMLCommand preCommand)
        {
            this._sourceItem = preCommand._sourceItem;
            this._target = preCommand._target;
            this._visitor = preCommand._visitor.Clone();
        }

        #region Command Members

        public Command Clone()
        {
            return new ExportXMLCommand(this);
        }

        public bool Execute(bool isForground,
            params object[] args)
        {
            bool result = false;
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
            // Taken even when Accept fails, so Target reflects the visitor after the latest run.
            _target = _visitor.Target;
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
