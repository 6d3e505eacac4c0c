/*
 * Wraps each kind of schema-editor Item in a TreeNode subclass so a tree view can show it and a
 * visitor can act on it. Each node shows the item's Name as its text and uses InternalName as its
 * key. It keeps the wrapped item in a typed field, exposed both as the general Item and as a typed
 * SourceItem. Its Accept calls the visitor method for its own kind, passing the mode and extra
 * arguments through and returning the visitor's result. Schema, class and property nodes also pick
 * their tree icon from GetImageIndex when constructed.
 */
using System;
using System.Windows.Forms;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
	/// <summary>
	/// Summary description for ItemTreeNodes.
	/// </summary>

	// this is an abstract class for representing an Item within a TreeView
	// the actual item data structure is abstracted within the Item class
	// while the TreeNode abstracts its visual representation within a
	// TreeView
	//
	// it is the glue between the two,
	// it defines a visitor accept method for the visitor pattern


	// provides interface for accepting a visitor (visitor pattern).
	public abstract class ItemTreeNode: TreeNode 
	{
        /// <summary>
        /// The wrapped item; each subclass returns the object given to its constructor.
        /// </summary>
        public abstract Item Item
        {
            get;
        }

        /// <summary>
        /// Each subclass calls the one visitor method for its kind. args is passed through
        /// unchanged, and the bool result is whatever that method returns.
        /// </summary>
        public abstract bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args);

        /// <summary>
        /// The text shown in the tree is the display name, while Name, the key that
        /// TreeNodeCollection searches by, is the internal name.
        /// </summary>
        protected ItemTreeNode(Item item)
            : base(item.Name)
        {
            this.Name = item.InternalName;
        }

        /// <summary>
        /// Index into the tree's image list: 0 schema, 1 concrete class, 2 abstract class, 3 to 6
        /// geometric, data, object and association properties, -1 otherwise.
        /// </summary>
        public int GetImageIndex()
        {
            if (this is SchemaNode)
            {
                return 0;
            }

            if (this is FeatureClassNode)
            {
                if (((FeatureClass)Item).IsAbstract)
                {
                    return 2;
                }
                else
                {
                    return 1;
                }
            }

            // A node that is neither a schema nor a class node must wrap a Property, since its
            // item is cast to Property here. Of the constructors that call this method, only
            // PropertyNode's reaches this point.
            switch (((Property)Item).Type)
            {
                case PropertyType.PropertyType_GeometricProperty:
                    return 3;
                case PropertyType.PropertyType_DataProperty:
                    // For example, a data property gives 4, so its node uses the fifth image in
                    // the list.
                    return 4;
                case PropertyType.PropertyType_ObjectProperty:
                    return 5;
                case PropertyType.PropertyType_AssociationProperty:
                    return 6;
                default:
                    return -1;
            }
        }
	}

    public class SchemaFileNode : ItemTreeNode
    {
        private SchemaFile _schemaFile;
        /// <summary>
        /// This node, like the provider, service, data store, home and degenerate nodes, sets no
        /// image index, so it takes the tree view's default image.
        /// </summary>
        public SchemaFileNode(SchemaFile schemaFile): base(schemaFile)
        {
            _schemaFile = schemaFile;
        }

        public override Item Item
        {
            get
            {
                return _schemaFile;
            }
        }

        /// <summary>
        /// Typed alias of Item, so callers holding this node type need no cast.
        /// </summary>
        public SchemaFile SourceItem
        {
            get
            {
                return _schemaFile;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitSchemaFile(this, mode, args);
        }
    }

    public class RDBMSProviderNode : ItemTreeNode
    {
        private RDBMSProvider _rdbmsProvider;
        public RDBMSProviderNode(RDBMSProvider rdbmsProvider): base(rdbmsProvider)
        {
            _rdbmsProvider = rdbmsProvider;
        }

        public override Item Item
        {
            get
            {
                return _rdbmsProvider;
            }
        }

        public RDBMSProvider SourceItem
        {
            get
            {
                return _rdbmsProvider;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitRDBMSProvider(this, mode, args);
        }
    }

    public class FileBasedProviderNode : ItemTreeNode
    {
        private FileBasedProvider _fileBasedProvider;
        public FileBasedProviderNode(FileBasedProvider provider) : base(provider)
        {
            _fileBasedProvider = provider;
        }

        public override Item Item
        {
            get
            {
                return _fileBasedProvider;
            }
        }

        public FileBasedProvider SourceItem
        {
            get
            {
                return _fileBasedProvider;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitFileBasedProvider(this, mode, args);
        }
    }

    public class ServiceNode : ItemTreeNode
    {
        private Service _service;
        public ServiceNode(Service service): base(service)
        {
            _service = service;
        }

        public override Item Item
        {
            get
            {
                return _service;
            }
        }

        public Service SourceItem
        {
            get
            {
                return _service;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitService(this, mode, args);
        }
    }

    public class DataStoreNode : ItemTreeNode
    {
        private DataStore _dataStore;
        public DataStoreNode(DataStore dataStore): base(dataStore)
        {
            _dataStore = dataStore;
        }

        public override Item Item
        {
            get
            {
                return _dataStore;
            }
        }

        public DataStore SourceItem
        {
            get
            {
                return _dataStore;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitDataStore(this, mode, args);
        }
    }

    public class SchemaNode : ItemTreeNode
    {
        private Schema _schema;
        public SchemaNode(Schema schema): base(schema)
        {
            _schema = schema;
            // The field must be set before this call, because GetImageIndex reads Item, which
            // returns this field. The selected icon is kept the same as the normal one.
            this.ImageIndex = GetImageIndex();
            this.SelectedImageIndex = this.ImageIndex;
        }

        public override Item Item
        {
            get
            {
                return _schema;
            }
        }

        public Schema SourceItem
        {
            get
            {
                return _schema;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitSchema(this, mode, args);
        }
    }

    public class FeatureClassNode : ItemTreeNode
    {
        private FeatureClass _featureClass;
        public FeatureClassNode(FeatureClass featureClass): base(featureClass)
        {
            _featureClass = featureClass;
            // An abstract class gets image 2 and a concrete one gets 1, read from the field set on
            // the line above.
            this.ImageIndex = GetImageIndex();
            this.SelectedImageIndex = this.ImageIndex;
        }

        public override Item Item
        {
            get
            {
                return _featureClass;
            }
        }

        public FeatureClass SourceItem
        {
            get
            {
                return _featureClass;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitFeatureClass(this, mode, args);
        }
    }

    public class PropertyNode : ItemTreeNode
    {
        private Property _property;
        public PropertyNode(Property property): base(property)
        {
            _property = property;
            // Same order as the other icon-setting nodes: the field is assigned first so that the
            // Item lookup inside GetImageIndex sees the property.
            this.ImageIndex = GetImageIndex();
            this.SelectedImageIndex = this.ImageIndex;
        }

        public override Item Item
        {
            get
            {
                return _property;
            }
        }

        public Property SourceItem
        {
            get
            {
                return _property;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitProperty(this, mode, args);
        }
    }

    public class SchemaFileHomeNode : ItemTreeNode
    {
        private SchemaFileHome _schemaFileHome;
        public SchemaFileHomeNode(SchemaFileHome schemaFileHome): base(schemaFileHome)
        {
            _schemaFileHome = schemaFileHome;
        }

        public override Item Item
        {
            get
            {
                return _schemaFileHome;
            }
        }

        public SchemaFileHome SourceItem
        {
            get
            {
                return _schemaFileHome;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            return visitor.VisitSchemaFileHome(this, mode, args);
        }
    }

    public class DegenerateNode : ItemTreeNode
    {
        private DegeneratedItem _degenerated;
        public DegenerateNode(DegeneratedItem degenerated): base(degenerated)
        {
            _degenerated = degenerated;
        }

        public override Item Item
        {
            get
            {
                return _degenerated;
            }
        }

        public DegeneratedItem SourceItem
        {
            get
            {
                return _degenerated;
            }
        }

        public override bool Accept(IActionVisitor visitor, ActionMode mode, params object[] args)
        {
            // Degenerate nodes are never visited; Accept reports false for every visitor and mode
            // without calling it.
            return false;
        }
    }
}
