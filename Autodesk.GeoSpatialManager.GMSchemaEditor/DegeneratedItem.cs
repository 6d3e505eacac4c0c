/*
 * A tree item that sits in the item tree but refuses every operation: it lists no commands, turns
 * away any visitor without calling it, and names no child type.
 */
using Autodesk.Gis.Fdo;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// This class is used to describe Degenerate schema
    /// </summary>
    public class DegeneratedItem : Item
    {
        public override ItemTreeNode CreateTreeNode()
        {
            return new DegenerateNode(this);
        }

        /// <summary>
        /// Always passes true for isCreated, so the base leaves it unmodified.
        /// </summary>
        public DegeneratedItem(
          Item parent, string internalname, string name, string desc
        )
          :
          base(parent, internalname, name, desc, true)
        { }

        public override string[] EnumerateCommands()
        {
            return null;
        }

        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            return false;
        }

        public override string ChildTypeName
        {
            get { return ""; }
        }
    }
}
