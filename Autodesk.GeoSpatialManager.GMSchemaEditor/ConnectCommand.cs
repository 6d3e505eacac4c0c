/*
 * Wraps a ConnectVisitor in the Command interface so an item can be connected in foreground or
 * background mode. Execute passes the item to the visitor and then copies the visitor's Target,
 * which stays null until the first Execute. The command is never undoable, so a CommandStack's
 * AddCommand rejects it.
 */
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.ClientServices;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    public class ConnectCommand : Command
    {
        private Item source;
        private Item target;
        private IVisitor visitor;

        public ConnectCommand(IGWS gws, Item item)
        {
            source = item;
            target = null;
            visitor = new ConnectVisitor(gws);
        }

        /// <summary>
        /// Copy constructor: the items are shared with the original, while the visitor is cloned so
        /// the copy keeps its own visitor state.
        /// </summary>
        public ConnectCommand(ConnectCommand pre)
        {
            source = pre.source;
            target = pre.target;
            visitor = pre.visitor.Clone();
        }

        #region Command Members
        public Command Clone()
        {
            return new ConnectCommand(this);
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

        public bool Execute(bool is_foreground, params object[] args)
        {
            bool success=false;
            // The flag only picks the operator mode; args are passed on unchanged either way.
            if (is_foreground)
            {
                success = source.Accept(
                    visitor,
                    OperatorMode.EXECUTE_FOREGROUND,
                    args);
            }
            else
            {
                success = source.Accept(
                    visitor,
                    OperatorMode.EXECUTE_BACKGROUND,
                    args);                
            }
            target = visitor.Target;
            return success;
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
