// Stand-in for the data-access library's commands (Autodesk.Gis.Fdo.Commands.*): command types and the interfaces the callers cast to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Gis.Fdo.Schema;

namespace Autodesk.Gis.Fdo.Commands
{
    /// <summary>Command kinds; a provider's CommandCapabilities.Commands lists them as int (Insert, the feature-modify command, is 6).</summary>
    public enum CommandType
    {
        Select = 0,
        SelectAggregates = 1,
        DescribeSchema = 2,
        DescribeSchemaMapping = 3,
        ApplySchema = 4,
        DestroySchema = 5,
        Insert = 6,
        Update = 7,
        Delete = 8,
        CreateSpatialContext = 9,
        GetSpatialContexts = 10,
        CreateDataStore = 11,
        DestroyDataStore = 12,
        ListDataStores = 13,
        CreateLongTransaction = 14,
        GetLongTransactions = 15,
        ActivateLongTransaction = 16,
    }

    public interface ICommand : IDisposable { }

    /// <summary>Properties of a data store to create or destroy (same shape as the connection property dictionary).</summary>
    public interface IPropertyDictionary
    {
        string[] PropertyNames { get; }
        string GetProperty(string name);
        void SetProperty(string name, string value);
        string GetPropertyDefault(string name);
        string GetLocalizedName(string name);
        bool IsPropertyRequired(string name);
        bool IsPropertyProtected(string name);
        bool IsPropertyEnumerable(string name);
        string[] EnumeratePropertyValues(string name);
    }

    public interface IReader : IDisposable
    {
        bool ReadNext();
        void Close();
    }
}

namespace Autodesk.Gis.Fdo.Commands.DataStore
{
    public interface IDataStorePropertyDictionary : IPropertyDictionary { }

    public interface ICreateDataStore : ICommand
    {
        IDataStorePropertyDictionary DataStoreProperties { get; }
        void Execute();
    }

    public interface IListDataStores : ICommand
    {
        bool IncludeNonFdoEnabledDatastores { get; set; }
        IDataStoreReader Execute();
    }

    public interface IDataStoreReader : IReader
    {
        string GetName();
    }
}

namespace Autodesk.Gis.Fdo.Commands.Schema
{
    /// <summary>A provider's physical (storage) settings for one feature schema.</summary>
    public abstract class PhysicalSchemaMapping
    {
        protected PhysicalSchemaMapping(string name, string provider) { Name = name; Provider = provider; }
        public string Name { get; set; }
        public string Provider { get; private set; }
    }

    public class PhysicalSchemaMappingCollection : IEnumerable<PhysicalSchemaMapping>, IEnumerable, IDisposable
    {
        private readonly List<PhysicalSchemaMapping> _items = new List<PhysicalSchemaMapping>();
        private GCHandle _handle;

        public int Count { get { return _items.Count; } }
        public PhysicalSchemaMapping this[int index] { get { return _items[index]; } }
        public int Add(PhysicalSchemaMapping item) { _items.Add(item); return _items.Count - 1; }
        public void Remove(PhysicalSchemaMapping item) { _items.Remove(item); }

        /// <summary>The mapping of a provider for a schema; throws when there is none.</summary>
        public PhysicalSchemaMapping GetItem(string providerName, string schemaName)
        {
            foreach (var m in _items)
                if (string.Equals(m.Provider, providerName, StringComparison.OrdinalIgnoreCase) && m.Name == schemaName) return m;
            throw new Autodesk.Gis.Common.Exception("No physical schema mapping for provider '" + providerName + "' and schema '" + schemaName + "'.");
        }

        public IntPtr UnmanagedObject
        {
            get
            {
                if (!_handle.IsAllocated) _handle = GCHandle.Alloc(this);
                return GCHandle.ToIntPtr(_handle);
            }
        }

        public void Dispose() { if (_handle.IsAllocated) _handle.Free(); }
        public IEnumerator<PhysicalSchemaMapping> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }

    public interface IDescribeSchema : ICommand
    {
        FeatureSchemaCollection Execute();
    }

    public interface IDescribeSchemaMapping : ICommand
    {
        bool IncludeDefaults { get; set; }
        PhysicalSchemaMappingCollection Execute();
    }

    public interface IApplySchema : ICommand
    {
        FeatureSchema FeatureSchema { get; set; }
        PhysicalSchemaMapping PhysicalMapping { get; set; }
        void Execute();
    }
}

namespace Autodesk.Gis.Fdo.Commands.LongTransaction
{
    public interface ICreateLongTransaction : ICommand
    {
        string Name { get; set; }
        void Execute();
    }

    public interface IGetLongTransactions : ICommand
    {
        ILongTransactionReader Execute();
    }

    public interface ILongTransactionReader : IReader
    {
        string GetName();
        bool IsActive();
    }

    public interface IActivateLongTransaction : ICommand
    {
        string Name { get; set; }
        void Execute();
    }
}

namespace Autodesk.Gis.Fdo.Commands.SpatialContext
{
    public interface ICreateSpatialContext : ICommand
    {
        string Name { get; set; }
        string Description { get; set; }
        string CoordinateSystem { get; set; }
        string CoordinateSystemWkt { get; set; }
        byte[] Extent { get; set; }
        double XYTolerance { get; set; }
        double ZTolerance { get; set; }
        void Execute();
    }

    public interface IGetSpatialContexts : ICommand
    {
        ISpatialContextReader Execute();
    }

    public interface ISpatialContextReader : IReader
    {
        string GetName();
        string GetDescription();
        string GetCoordinateSystem();
        string GetCoordinateSystemWkt();
        byte[] GetExtent();
        double GetXYTolerance();
        double GetZTolerance();
    }
}

namespace Autodesk.Gis.Fdo.Commands.Feature
{
    /// <summary>Property values of an insert or update: name to CLR value (byte[] for geometry).</summary>
    public class PropertyValueCollection : Dictionary<string, object>
    {
        public PropertyValueCollection() : base(StringComparer.OrdinalIgnoreCase) { }
    }

    public interface IFeatureCommand : ICommand
    {
        /// <summary>"Class" or "Schema:Class".</summary>
        string FeatureClassName { get; set; }
        /// <summary>A filter "Property = value" (several joined with AND), or null for all rows.</summary>
        string Filter { get; set; }
    }

    public interface ISelect : IFeatureCommand
    {
        IFeatureReader Execute();
    }

    public interface IInsert : ICommand
    {
        string FeatureClassName { get; set; }
        PropertyValueCollection PropertyValues { get; }
        IFeatureReader Execute();
    }

    public interface IUpdate : IFeatureCommand
    {
        PropertyValueCollection PropertyValues { get; }
        int Execute();
    }

    public interface IFeatureReader : IReader
    {
        bool IsNull(string name);
        object GetValue(string name);
        string GetString(string name);
        /// <summary>Geometry as WKB bytes.</summary>
        byte[] GetGeometry(string name);
    }
}
