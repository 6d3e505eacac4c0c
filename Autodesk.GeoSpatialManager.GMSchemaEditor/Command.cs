using System.Collections.Generic;

namespace Autodesk.GeoSpatialManager.GMSchemaEditor
{
    /// <summary>
    /// A named operation on an item. Foreground runs come from the user; background runs replay
    /// the command. Undoable commands are recorded on the item's command stack.
    /// </summary>
    public interface Command
    {
        Command Clone();
        bool Execute(bool is_foreground, params object[] args);
        bool Undo();
        bool Redo();
        bool Undoable { get; }
        Item Source { get; }
        Item Target { get; }
    }

    /// <summary>
    /// How a visitor is run on an item.
    /// </summary>
    public enum OperatorMode
    {
        EXECUTE_FOREGROUND,
        EXECUTE_BACKGROUND,
        UNDO_FOREGROUND,
        REDO_FOREGROUND
    }

    /// <summary>
    /// Visits one item type per method (visitor pattern); Target is the item the visit produced or
    /// changed.
    /// </summary>
    public interface IVisitor
    {
        Item Target { get; }
        IVisitor Clone();
        bool VisitDataStore(DataStore store, OperatorMode mode, params object[] args);
        bool VisitFeatureClass(FeatureClass feature, OperatorMode mode, params object[] args);
        bool VisitFileBasedProvider(FileBasedProvider provider, OperatorMode mode, params object[] args);
        bool VisitProperty(Property property, OperatorMode mode, params object[] args);
        bool VisitRDBMSProvider(RDBMSProvider provider, OperatorMode mode, params object[] args);
        bool VisitSchema(Schema schema, OperatorMode mode, params object[] args);
        bool VisitSchemaFile(SchemaFile file, OperatorMode mode, params object[] args);
        bool VisitService(Service service, OperatorMode mode, params object[] args);
        bool VisitSchemaFileHome(SchemaFileHome home, OperatorMode mode, params object[] args);
    }

    /// <summary>
    /// Holds the item a visit produced.
    /// </summary>
    public class BaseVisitor
    {
        protected Item target;

        public Item Target
        {
            get { return target; }
        }
    }

    /// <summary>
    /// What the editor window was opened for.
    /// </summary>
    public enum SchemaEditorMode
    {
        Edit_Schema_Mode,
        ReverseEngineering_Mode,
        Edit_SchemaFile_Mode
    }

    /// <summary>
    /// Result of a name check. ErrNoError and Success are other names of ErrNone.
    /// </summary>
    public enum NameValidatingError
    {
        ErrNone = 0,
        ErrNoError = ErrNone,
        Success = ErrNone,
        ErrEmpty,
        ErrSpecialCharacter,
        ErrTooLong
    }

    /// <summary>
    /// Result of a description check.
    /// </summary>
    public enum DescValidatingError
    {
        ErrNone = 0,
        ErrTooLong
    }

    /// <summary>
    /// Constraint kinds as the data property grid stores them (0 none, 1 range, 2 value list).
    /// </summary>
    public static class CONSTRAINT_TYPE
    {
        public const int None = 0;
        public const int Range = 1;
        public const int ValueList = 2;
    }

    /// <summary>
    /// Geometric column type of a property's physical mapping.
    /// </summary>
    public enum ColumnTypeType
    {
        Default,
        BLOB,
        Built_In,
        CLOB,
        String
    }

    /// <summary>
    /// Geometric content type of a property's physical mapping.
    /// </summary>
    public enum ContentTypeType
    {
        Default,
        AGF,
        AGF_Text,
        Built_In,
        WKB,
        WKT
    }

    /// <summary>
    /// The collection kind of an object property (value, collection, ordered collection) as the
    /// property grid shows it.
    /// </summary>
    public interface IListTypeForObjectProperty : System.ICloneable
    {
        string TypeText { get; }
        Autodesk.Gis.Fdo.Schema.ObjectType GetListType();
        Autodesk.Gis.Fdo.Schema.OrderType Order { get; set; }
        Autodesk.Gis.Fdo.Schema.DataPropertyDefinition IdentityProperty { get; set; }
    }
}
