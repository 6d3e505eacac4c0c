// Stands in for the native data-access (Fdo*) objects used through pointers; each starts with the Gis object header.
public unsafe struct FdoIConnection { public GisIDisposable m_base; }
public unsafe struct FdoFeatureSchemaCollection { public GisIDisposable m_base; }
public unsafe struct FdoPhysicalSchemaMappingCollection { public GisIDisposable m_base; }

public enum FdoSpatialContextExtentType
{
    FdoSpatialContextExtentType_Static
}
