// Stand-in for the data-access library's RDBMS schema overrides (Autodesk.Gis.Fdo.Providers.Rdbms.Override): plain data holders.
using System.Collections;
using System.Collections.Generic;
using Autodesk.Gis.Fdo.Commands.Schema;

namespace Autodesk.Gis.Fdo.Providers.Rdbms.Override
{
    public enum OvTableMappingType { Default = 0, ConcreteTable = 1, BaseTable = 2 }
    public enum OvGeometricColumnType { NoOverride = 0, Default = 0, BuiltinType = 1, BLOB = 2, CLOB = 3, String = 4 }
    public enum OvGeometricContentType { NoOverride = 0, Default = 0, BuiltinType = 1, AGF = 2, AGFText = 3, WKB = 4, WKT = 5 }

    /// <summary>A typed view over a list shared with the base-typed view of the same collection.</summary>
    public class OvCollection<T> : IEnumerable<T>, IEnumerable where T : class
    {
        private readonly List<object> _items;
        internal OvCollection(List<object> items) { _items = items; }
        public int Count { get { return _items.Count; } }
        public int Add(T item) { _items.Add(item); return _items.Count - 1; }
        public T get_RealTypeItem(string name)
        {
            foreach (object o in _items)
                if (OvNames.NameOf(o) == name) return (T)o;
            throw new Autodesk.Gis.Common.Exception("Item '" + name + "' not found in collection.");
        }
        public IEnumerator<T> GetEnumerator() { foreach (object o in _items) yield return (T)o; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    internal static class OvNames
    {
        public static string NameOf(object o)
        {
            if (o is OvClassDefinition) return ((OvClassDefinition)o).Name;
            if (o is IOvPropertyDefinition) return ((IOvPropertyDefinition)o).Name;
            return null;
        }
    }

    public abstract class OvPhysicalSchemaMapping : PhysicalSchemaMapping
    {
        protected readonly List<object> ClassList;

        protected OvPhysicalSchemaMapping(string name, string provider) : base(name, provider)
        {
            ClassList = new List<object>();
            Classes = new OvCollection<OvClassDefinition>(ClassList);
        }

        /// <summary>Wraps an existing mapping: the new object shares the wrapped one's classes.</summary>
        protected OvPhysicalSchemaMapping(PhysicalSchemaMapping other, string provider) : base(other.Name, provider)
        {
            var ov = other as OvPhysicalSchemaMapping;
            ClassList = ov != null ? ov.ClassList : new List<object>();
            Classes = new OvCollection<OvClassDefinition>(ClassList);
        }

        public OvCollection<OvClassDefinition> Classes { get; private set; }
    }

    public abstract class OvClassDefinition
    {
        protected readonly List<object> PropertyList = new List<object>();

        protected OvClassDefinition() { Properties = new OvCollection<IOvPropertyDefinition>(PropertyList); }

        public string Name { get; set; }
        public OvCollection<IOvPropertyDefinition> Properties { get; private set; }
        public OvTableMappingType TableMapping { get; set; }
        public OvTable Table { get; set; }
    }

    public interface IOvPropertyDefinition
    {
        string Name { get; set; }
    }

    public abstract class OvTable
    {
        protected OvTable(string name) { Name = name; }
        public string Name { get; set; }
        public string PKeyName { get; set; }
    }

    public abstract class OvColumn
    {
        protected OvColumn(string name) { Name = name; }
        public string Name { get; set; }
    }

    public interface IOvPropertyMappingDefinition
    {
        string Name { get; set; }
    }
}

namespace Autodesk.Gis.Fdo.Providers.Rdbms.Override.Oracle
{
    public class OvPhysicalSchemaMapping : Override.OvPhysicalSchemaMapping
    {
        public OvPhysicalSchemaMapping() : this("") { }
        public OvPhysicalSchemaMapping(string name) : base(name, "Autodesk.Oracle.3.0") { Classes = new OvCollection<OvClassDefinition>(ClassList); }
        public OvPhysicalSchemaMapping(PhysicalSchemaMapping other, bool autoDelete) : base(other, "Autodesk.Oracle.3.0") { Classes = new OvCollection<OvClassDefinition>(ClassList); }
        public new OvCollection<OvClassDefinition> Classes { get; private set; }
    }

    public class OvClassDefinition : Override.OvClassDefinition
    {
        public OvClassDefinition() { Properties = new OvCollection<IOvPropertyDefinition>(PropertyList); }
        public new OvCollection<IOvPropertyDefinition> Properties { get; private set; }
    }

    public interface IOvPropertyDefinition : Override.IOvPropertyDefinition { }

    public interface IOvPropertyMappingDefinition : Override.IOvPropertyMappingDefinition { }

    public class OvTable : Override.OvTable
    {
        public OvTable(string name) : base(name) { }
        public string Owner { get; set; }
        public string Database { get; set; }
        public string Tablespace { get; set; }
    }

    public class OvColumn : Override.OvColumn
    {
        public OvColumn(string name) : base(name) { }
    }

    public class OvGeometricColumn : Override.OvColumn
    {
        public OvGeometricColumn(string name) : base(name) { }
    }

    public class OvDataPropertyDefinition : IOvPropertyDefinition
    {
        public OvDataPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public OvColumn Column { get; set; }
    }

    public class OvGeometricPropertyDefinition : IOvPropertyDefinition
    {
        public OvGeometricPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public OvGeometricColumn Column { get; set; }
    }

    public class OvObjectPropertyDefinition : IOvPropertyDefinition
    {
        public OvObjectPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public IOvPropertyMappingDefinition MappingDefinition { get; set; }
    }

    public class OvPropertyMappingSingle : IOvPropertyMappingDefinition
    {
        public string Name { get; set; }
        public string Prefix { get; set; }
    }

    public class OvPropertyMappingConcrete : IOvPropertyMappingDefinition
    {
        public string Name { get; set; }
    }
}

namespace Autodesk.Gis.Fdo.Providers.Rdbms.Override.SQLServer
{
    public class OvPhysicalSchemaMapping : Override.OvPhysicalSchemaMapping
    {
        public OvPhysicalSchemaMapping() : this("") { }
        public OvPhysicalSchemaMapping(string name) : base(name, "Autodesk.SqlServer.3.0") { Classes = new OvCollection<OvClassDefinition>(ClassList); }
        public OvPhysicalSchemaMapping(PhysicalSchemaMapping other, bool autoDelete) : base(other, "Autodesk.SqlServer.3.0") { Classes = new OvCollection<OvClassDefinition>(ClassList); }
        public new OvCollection<OvClassDefinition> Classes { get; private set; }
    }

    public class OvClassDefinition : Override.OvClassDefinition
    {
        public OvClassDefinition() { Properties = new OvCollection<IOvPropertyDefinition>(PropertyList); }
        public new OvCollection<IOvPropertyDefinition> Properties { get; private set; }
        public bool IdentityIsGloballyUnique { get; set; }
        public int IdentitySeed { get; set; }
        public int IdentityIncrement { get; set; }
    }

    public interface IOvPropertyDefinition : Override.IOvPropertyDefinition { }

    public interface IOvPropertyMappingDefinition : Override.IOvPropertyMappingDefinition { }

    public class OvTable : Override.OvTable
    {
        public OvTable(string name) : base(name) { }
        public string Owner { get; set; }
        public string Database { get; set; }
        public string IndexFilegroup { get; set; }
        public string TableFilegroup { get; set; }
        public string TextFilegroup { get; set; }
        public OvTextInRowOption TextInRow { get; set; }
    }

    public class OvColumn : Override.OvColumn
    {
        public OvColumn(string name) : base(name) { }
    }

    public class OvGeometricColumn : Override.OvColumn
    {
        public OvGeometricColumn(string name) : base(name) { }
    }

    public class OvDataPropertyDefinition : IOvPropertyDefinition
    {
        public OvDataPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public OvColumn Column { get; set; }
    }

    public class OvGeometricPropertyDefinition : IOvPropertyDefinition
    {
        public OvGeometricPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public OvGeometricColumn Column { get; set; }
        public OvGeometricColumnType GeometricColumnType { get; set; }
        public OvGeometricContentType GeometricContentType { get; set; }
    }

    public class OvObjectPropertyDefinition : IOvPropertyDefinition
    {
        public OvObjectPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public IOvPropertyMappingDefinition MappingDefinition { get; set; }
    }

    public class OvPropertyMappingSingle : IOvPropertyMappingDefinition
    {
        public string Name { get; set; }
        public string Prefix { get; set; }
    }

    public class OvPropertyMappingConcrete : IOvPropertyMappingDefinition
    {
        public string Name { get; set; }
    }

    public enum OvTextInRowOption { NoOverrideOption = 0, InRow = 1, OverrideOption = 2 }
}

namespace Autodesk.Gis.Fdo.Providers.Rdbms.Override.MySQL
{
    public class OvPhysicalSchemaMapping : Override.OvPhysicalSchemaMapping
    {
        public OvPhysicalSchemaMapping() : this("") { }
        public OvPhysicalSchemaMapping(string name) : base(name, "OSGeo.MySQL.3.0") { Classes = new OvCollection<OvClassDefinition>(ClassList); }
        public OvPhysicalSchemaMapping(PhysicalSchemaMapping other, bool autoDelete) : base(other, "OSGeo.MySQL.3.0") { Classes = new OvCollection<OvClassDefinition>(ClassList); }
        public new OvCollection<OvClassDefinition> Classes { get; private set; }
    }

    public class OvClassDefinition : Override.OvClassDefinition
    {
        public OvClassDefinition() { Properties = new OvCollection<IOvPropertyDefinition>(PropertyList); }
        public new OvCollection<IOvPropertyDefinition> Properties { get; private set; }
    }

    public interface IOvPropertyDefinition : Override.IOvPropertyDefinition { }

    public interface IOvPropertyMappingDefinition : Override.IOvPropertyMappingDefinition { }

    public class OvTable : Override.OvTable
    {
        public OvTable(string name) : base(name) { }
        public string Database { get; set; }
        public string DataDirectory { get; set; }
        public string IndexDirectory { get; set; }
        public OvStorageEngineType StorageEngine { get; set; }
    }

    public class OvColumn : Override.OvColumn
    {
        public OvColumn(string name) : base(name) { }
    }

    public class OvGeometricColumn : Override.OvColumn
    {
        public OvGeometricColumn(string name) : base(name) { }
    }

    public class OvDataPropertyDefinition : IOvPropertyDefinition
    {
        public OvDataPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public OvColumn Column { get; set; }
    }

    public class OvGeometricPropertyDefinition : IOvPropertyDefinition
    {
        public OvGeometricPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public OvGeometricColumn Column { get; set; }
        public OvGeometricColumnType GeometricColumnType { get; set; }
        public OvGeometricContentType GeometricContentType { get; set; }
    }

    public class OvObjectPropertyDefinition : IOvPropertyDefinition
    {
        public OvObjectPropertyDefinition(string name) { Name = name; }
        public string Name { get; set; }
        public IOvPropertyMappingDefinition MappingDefinition { get; set; }
    }

    public class OvPropertyMappingSingle : IOvPropertyMappingDefinition
    {
        public string Name { get; set; }
        public string Prefix { get; set; }
    }

    public class OvPropertyMappingConcrete : IOvPropertyMappingDefinition
    {
        public string Name { get; set; }
    }

    public enum OvStorageEngineType { Unspecified = 0, MyISAM, ISAM, InnoDB, BDB, Merge, Memory, Federated, Archive, CSV, Example, NDB_Clustered }
}
