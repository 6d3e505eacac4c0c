/*
 * Represents a schema file in the item tree, with schemas as its children, and stores the file's
 * full path. Visitors are sent to VisitSchemaFile.
 */
using System.Text;
using Autodesk.GeoSpatialManager.GMSchemaInterface;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// 对应模式XML文件
    /// </summary>
    public class SchemaFile : Item
    {
        /// <summary>
        /// Set by the constructor and by Path; nothing in this class reads or writes the file.
        /// </summary>
        private string fullPath;

        public SchemaFile(Item parent, string name, string desc, string path, bool created)
            : base(parent, name, desc, created)
        {
            fullPath = path;
        }

        public override ItemTreeNode CreateTreeNode()
        {
            return new SchemaFileNode(this);
        }

        #region IVisitable Methods
        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            return visitor.VisitSchemaFile(this, mode, args);
        }
        #endregion
       
        public override string[] EnumerateCommands()
        {
            // "SF.Save" is offered only while IsCascadModified is true, so saving is available
            // just when something under this file has changed.
            return IsCascadModified == false ?
                        new string[] { "Schema.New", "SF.Delete" } :
                        new string[] { "Schema.New", "SF.Delete", "SF.Save" };
        }

        public override string ChildTypeName
        {
            get
            {
                // Empty if the resource is missing.
                return LocalizedStrings.GetString("Default.SchemaName");
            }
        }

        public string Path
        {
            get
            {
                return fullPath;
            }
            set
            {
                fullPath = value;
            }
        }
    }
}
