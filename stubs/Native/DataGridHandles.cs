// Stands in for the data grid module's native smart-pointer and gcroot slots: one pointer-sized field each.
using System;

public unsafe struct GcHandleSlot { public IntPtr m_handle; }
public unsafe struct GcHandleSlot2 { public IntPtr m_handle; }
public unsafe struct BoxedValueSlot { public IntPtr m_handle; }
public unsafe struct StringCollectionRef { public IntPtr p; }
public unsafe struct FeatureSourceHandle { public IntPtr p; }
public unsafe struct SchemaCollectionHandle { public IntPtr p; }
public unsafe struct QueryDefinitionHandle { public IntPtr p; }
public unsafe struct FeatureIteratorHandle { public IntPtr p; }
public unsafe struct ClassCollectionHandle { public IntPtr p; }
public unsafe struct ClassDefinitionHandle { public IntPtr p; }
public unsafe struct ConnectionHandle { public IntPtr p; }
public unsafe struct DataPropertyDefinitionHandle { public IntPtr p; }
public unsafe struct DataValueHandle { public IntPtr p; }
public unsafe struct DefinitionHandle { public IntPtr p; }
public unsafe struct DescribeSchemaHandle { public IntPtr p; }
public unsafe struct FeatureDescriptionHandle { public IntPtr p; }
public unsafe struct FeatureQueryDefinitionHandle { public IntPtr p; }
public unsafe struct FeatureSourceCollectionHandle { public IntPtr p; }
public unsafe struct FeatureSourceSessionHandle { public IntPtr p; }
public unsafe struct IdentifierHandle { public IntPtr p; }
public unsafe struct LayerSourceCollectionHandle { public IntPtr p; }
public unsafe struct LayerSourceHandle { public IntPtr p; }
public unsafe struct PropertyCollectionHandle { public IntPtr p; }
public unsafe struct PropertyDefinitionHandle { public IntPtr p; }
public unsafe struct QualifiedNamesHandle { public IntPtr p; }
public unsafe struct QueryHandle { public IntPtr p; }
public unsafe struct SchemaHandle { public IntPtr p; }
public unsafe struct SessionHandle { public IntPtr p; }
/// <summary>A vector element holder: element pointer at +4, error status at +8 (as the code reads it).</summary>
public unsafe struct VectorElementHandle { public int m_vtbl; public int m_element; public int m_status; }
public unsafe struct CgHandle { public IntPtr p; }
public unsafe struct FmHandle { public IntPtr p; }
public unsafe struct GisStringsP { public IntPtr p; }
/// <summary>A status with two ints and a message object at +8.</summary>
public unsafe struct CFsmStatus { public int m_code; public int m_sub; public int m_message; }
/// <summary>A string array with its count at +8.</summary>
public unsafe struct JalnoRelStringArray { public int m_vtbl; public int m_data; public int m_count; }
public unsafe struct JalnoRelDMGisVectorElement { public GisIDisposable m_base; }
public unsafe struct JalnoRelDMMapReactor { public IntPtr m_vtbl; }
public unsafe struct JalnoRelDMMapReactorEx { public IntPtr m_vtbl; }
public unsafe struct StdBasicInfo { public IntPtr m_text; }
