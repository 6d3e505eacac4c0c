/*
 * Mirrors the connect command with a DisconnectVisitor: Execute runs the visitor on the item in
 * the mode chosen by the flag and then records the visitor's Target, which is null before the
 * first run. It is never undoable, so it cannot be pushed onto a CommandStack.
 */
using Autodesk.Gis.Fdo;
using Autodesk.Gis.Fdo.Connections;
using Autodesk.Gis.Fdo.ClientServices;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    class DisconnectCommand : Command
    {
        private Item source;
        private Item target;
        private IVisitor visitor;

        public DisconnectCommand(IGWS gws, Item item)
        {
            source = item;
            target = null;
            visitor = new DisconnectVisitor(gws);
        }

        /// <summary>
        /// The copy shares source and target but clones the visitor, so later runs of either
        /// command do not share visitor state.
        /// </summary>
        public DisconnectCommand(DisconnectCommand pre)
        {
            source = pre.source;
            target = pre.target;
            visitor = pre.visitor.Clone();
        }

        #region Command Members
        public Command Clone()
        {
            return new DisconnectCommand(this);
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
            bool success = false;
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
            // Read after Accept so it reflects this run's visitor outcome, even when Accept
            // returned false.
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
