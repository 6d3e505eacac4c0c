namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    using System.Windows.Forms;

    /// <summary>
    /// Data source item for a relational database. The vendor name given at construction decides
    /// how it appears in the tree.
    /// </summary>
    public class RDBMSProvider : Provider
    {
        public const string OracleVendor = "Oracle";

        private string m_vendor;

        /// <summary>
        /// Create a new node which can visual this item
        /// </summary>
        /// <returns>Visual Node object</returns>
        public override ItemTreeNode CreateTreeNode()
        {
            return new RDBMSProviderNode(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent item of this item</param>
        /// <param name="name">Item name</param>
        /// <param name="desc">Item description</param>
        /// <param name="vendor">Item vendor name</param>
        /// <param name="driver">Driver of this provider</param>
        public RDBMSProvider(Item parent, string name, string desc, string vendor, string driver)
            : base(parent, name, desc, driver)
        {
            m_vendor = vendor;
        }

        /// <summary>
        /// Visit using visitor.
        /// </summary>
        /// <param name="visitor">The visitor object. Can be a instance of IVisitor or inherited object</param>
        /// <param name="mode">Executeing mode, recursive or not</param>
        /// <param name="args">Any extra arguments</param>
        public override bool Accept(IVisitor visitor, OperatorMode mode, params object[] args)
        {
            // Double dispatch, so visitors handle relational providers separately from other
            // providers.
            return visitor.VisitRDBMSProvider(this, mode, args);
        }

        public override string[] EnumerateCommands()
        {
            // A relational provider offers only the connect command.
            return new string[] { "DataResource.Connect" };
        }

        public override string ChildTypeName
        {
            // The vendor name doubles as the child type name shown for this provider.
            get { return this.Vendor; }
        }

        public string Vendor
        {
            get { return m_vendor; }
        }
    }
}
