/*
 * Represents the parent folder of schema XML files in the editor tree. It builds its own tree
 * node, offers a single command, routes visitors to their schema-file-home handler and reports a
 * localized name for its children.
 */
using System.Text;
using Autodesk.GeoSpatialManager.GMSchemaInterface;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// 模式XML文件父目录
    /// </summary>
    public class SchemaFileHome : Item
    {
        public override ItemTreeNode CreateTreeNode()
        {
            return new SchemaFileHomeNode(this);
        }

        /// <summary>
        /// Passes an empty internal name and a created flag of true to the five-argument base
        /// constructor.
        /// </summary>
        public SchemaFileHome(Item parent, string name, string desc)
            : base(parent, "", name, desc, true)
        {
        }

        /// <summary>
        /// "SF.New" is the only command this item exposes.
        /// </summary>
        public override string[] EnumerateCommands()
        {
            return new string[] { "SF.New" };
        }

        #region IVisitable Methods
        /// <summary>
        /// Double dispatch: the visitor's result is returned unchanged, with mode and args passed
        /// through.
        /// </summary>
        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            return visitor.VisitSchemaFileHome(this, mode, args);
        }
        #endregion

        /// <summary>
        /// The string is looked up on every read rather than cached.
        /// </summary>
        public override string ChildTypeName
        {
            get
            {
                return LocalizedStrings.GetString("Default.GeospatialSchemaName");
            }
        }
    }
}
