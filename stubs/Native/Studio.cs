// Stands in for the native types the style-preview and data-file module uses through pointers: renderer (RS_*, LineBuffer),
// data-access (Fdo*) and Gis* objects, its smart-pointer holder structs and slots, host colour/dimension types.
// Each data-access and Gis object starts with the Gis object header; the others are opaque blocks.
using System;

public unsafe struct AcCmColor { }
public unsafe struct AcDbDimData { }
public unsafe struct AcDbDimension { }
public unsafe struct ApplySchemaPtr { }
public unsafe struct BlockAssigner { }
public unsafe struct BufferSlot { }
public unsafe struct ByteArray { }
public unsafe struct ByteArrayPtr { }
public unsafe struct ByteSlot { }
public unsafe struct CellAssigner { }
public unsafe struct ChunkSlot { }
public unsafe struct ClassCollectionPtr { }
public unsafe struct ClassDefinitionPtr { }
public unsafe struct CommandPtr { }
public unsafe struct ComputedIdentifierPtr { }
public unsafe struct ConnectionManagerPtr { }
public unsafe struct ConnectionPtr { }
public unsafe struct ContextFlagsPtr { }
public unsafe struct ContextReaderPtr { }
public unsafe struct ContextWriterPtr { }
public unsafe struct CountedRef { }
public unsafe struct CounterSlot { }
public unsafe struct DataPropertyCollectionPtr { }
public unsafe struct DataPropertyPtr { }
public unsafe struct DataReaderPtr { }
public unsafe struct DateTimeValuePtr { }
public unsafe struct DescribeSchemaPtr { }
public unsafe struct DirectPositionPtr { }
public unsafe struct EnvelopePtr { }
public unsafe struct ExitValueHolder { }
public unsafe struct ExpressionCollectionPtr { }
public unsafe struct ExpressionPtr { }
public unsafe struct FdoBinaryExpression { public GisIDisposable m_base; }
public unsafe struct FdoBinaryLogicalOperator { public GisIDisposable m_base; }
public unsafe struct FdoBooleanValue { public GisIDisposable m_base; }
public unsafe struct FdoByteValue { public GisIDisposable m_base; }
public unsafe struct FdoComparisonCondition { public GisIDisposable m_base; }
public unsafe struct FdoComputedIdentifier { public GisIDisposable m_base; }
public unsafe struct FdoDateTimeValue { public GisIDisposable m_base; }
public unsafe struct FdoDecimalValue { public GisIDisposable m_base; }
public unsafe struct FdoDoubleValue { public GisIDisposable m_base; }
public unsafe struct FdoExpression { public GisIDisposable m_base; }
public unsafe struct FdoExpressionCollection { public GisIDisposable m_base; }
public unsafe struct FdoFeatureClass { public GisIDisposable m_base; }
public unsafe struct FdoFunction { public GisIDisposable m_base; }
public unsafe struct FdoGeometricCondition { public GisIDisposable m_base; }
public unsafe struct FdoGeometricPropertyDefinition { public GisIDisposable m_base; }
public unsafe struct FdoGeometryValue { public GisIDisposable m_base; }
public unsafe struct FdoIApplySchema { public GisIDisposable m_base; }
public unsafe struct FdoIDataReader { public GisIDisposable m_base; }
public unsafe struct FdoIFeatureReader { public GisIDisposable m_base; }
public unsafe struct FdoIInsert { public GisIDisposable m_base; }
public unsafe struct FdoISelect { public GisIDisposable m_base; }
public unsafe struct FdoIdentifierCollection { public GisIDisposable m_base; }
public unsafe struct FdoInCondition { public GisIDisposable m_base; }
public unsafe struct FdoInt16Value { public GisIDisposable m_base; }
public unsafe struct FdoInt32Value { public GisIDisposable m_base; }
public unsafe struct FdoInt64Value { public GisIDisposable m_base; }
public unsafe struct FdoNullCondition { public GisIDisposable m_base; }
public unsafe struct FdoObjectPropertyDefinition { public GisIDisposable m_base; }
public unsafe struct FdoPropertyDefinitionCollection { public GisIDisposable m_base; }
public unsafe struct FdoPropertyValue { public GisIDisposable m_base; }
public unsafe struct FdoPropertyValueCollection { public GisIDisposable m_base; }
public unsafe struct FdoSingleValue { public GisIDisposable m_base; }
public unsafe struct FdoStringValue { public GisIDisposable m_base; }
public unsafe struct FdoUnaryExpression { public GisIDisposable m_base; }
public unsafe struct FdoUnaryLogicalOperator { public GisIDisposable m_base; }
public unsafe struct FdoValueExpression { public GisIDisposable m_base; }
public unsafe struct FdoXmlSpatialContextFlags { public GisIDisposable m_base; }
public unsafe struct FdoXmlSpatialContextReader { public GisIDisposable m_base; }
public unsafe struct FdoXmlSpatialContextWriter { public GisIDisposable m_base; }
public unsafe struct FeatureClassPtr { }
public unsafe struct FeatureIteratorPtr { }
public unsafe struct FeatureReaderPtr { }
public unsafe struct FeatureSchemaCollectionPtr { }
public unsafe struct FeatureSchemaPtr { }
public unsafe struct FilterPtr { }
public unsafe struct FlagSlot { }
public unsafe struct GenericPtr { }
public unsafe struct GeometricPropertyPtr { }
public unsafe struct GeometryFactoryPtr { }
public unsafe struct GeometryPtr { }
public unsafe struct GeometryValuePtr { }
public unsafe struct GisAgfGeometryFactory { public GisIDisposable m_base; }
public unsafe struct GisDateTime { }
public unsafe struct GisDisposable { public GisIDisposable m_base; }
public unsafe struct GisException { public GisIDisposable m_base; }
public unsafe struct GisIDirectPosition { public GisIDisposable m_base; }
public unsafe struct GisIEnvelope { public GisIDisposable m_base; }
public unsafe struct GisIGeometry { public GisIDisposable m_base; }
public unsafe struct GisILineString { public GisIDisposable m_base; }
public unsafe struct GisILinearRing { public GisIDisposable m_base; }
public unsafe struct GisIMultiPolygon { public GisIDisposable m_base; }
public unsafe struct GisIPolygon { public GisIDisposable m_base; }
public unsafe struct GisLinearRingCollection { public GisIDisposable m_base; }
public unsafe struct GisPolygonCollection { public GisIDisposable m_base; }
public unsafe struct GisStringP { public GisIDisposable m_base; }
public unsafe struct GisXmlReader { public GisIDisposable m_base; }
public unsafe struct IConnectionManager { }
public unsafe struct IdentifierCollectionPtr { }
public unsafe struct IdentifierPtr { }
public unsafe struct InsertPtr { }
public unsafe struct JalnoRelProgressIndicator { }
public unsafe struct LayerSourcePtr { }
public unsafe struct LineStringPtr { }
public unsafe struct LinearRingCollectionBase { }
public unsafe struct LinearRingPtr { }
public unsafe struct ListNode { }
public unsafe struct MapSlot { }
public unsafe struct Matrix3D { }
public unsafe struct MultiPolygonPtr { }
public unsafe struct Point2D { }
public unsafe struct PolygonCollectionBase { }
public unsafe struct PolygonPtr { }
public unsafe struct PropertyDefinitionCollectionPtr { }
public unsafe struct PropertyValueCollectionPtr { }
public unsafe struct PropertyValuePtr { }
public unsafe struct QueueSlot { }
public unsafe struct RS_Bounds { }
public unsafe struct RS_FontDef { }
public unsafe struct RS_InputStream { }
public unsafe struct RS_UIGraphic { }
public unsafe struct RefCountedHandle { }
public unsafe struct SelectPtr { }
public unsafe struct SetNode { }
public unsafe struct SharedRef { }
public unsafe struct StreamRoot { }
public unsafe struct StreamSlot { }
public unsafe struct StringArray { }
public unsafe struct StringCollectionPtr { }
public unsafe struct StringRoot { }
public unsafe struct TagSlot { }
public unsafe struct TextSlot { }
public unsafe struct ValueExpressionPtr { }
public unsafe struct ValueSlot { }
public unsafe struct Vector2D { }
public unsafe struct _s__ThrowInfo { }
/// <summary>
/// The Win32 EXCEPTION_POINTERS record holds pointers to an exception record and to a thread
/// context. This struct has no fields, so neither can be read through it.
/// </summary>
public unsafe struct _EXCEPTION_POINTERS { }
public unsafe struct GisArrayHelper { public unsafe struct GenericArray { } }

namespace std
{
    public unsafe struct LineDefCursor { }
    public unsafe struct LineDefListNodes { }
    public unsafe struct LineDefListPointers { }
    public unsafe struct LineDefNodeAllocator { }
    public unsafe struct LineDefPointerAllocator { }
    public unsafe struct NarrowString { }
    public unsafe struct SymbolCompare { }
    public unsafe struct SymbolCompareHolder { }
    public unsafe struct SymbolEntry { }
    public unsafe struct SymbolNodeAllocator { }
    public unsafe struct SymbolNodeCursor { }
    public unsafe struct SymbolNodePointerAllocator { }
    public unsafe struct SymbolTreeBase { }
    public unsafe struct SymbolTreeNodes { }
    /// <summary>
    /// The library's std::exception has a virtual what() and a vtable pointer. This empty struct
    /// has neither.
    /// </summary>
    public unsafe struct exception { }
    public unsafe struct LineDefList { public unsafe struct iterator { } public unsafe struct const_iterator { } }
    public unsafe struct LineDefListBase { public unsafe struct _Node { } }
    public unsafe struct SymbolMap { public unsafe struct iterator { } public unsafe struct const_iterator { } }
    public unsafe struct SymbolTreeValue { public unsafe struct _Node { } }
}

namespace ATL
{
    public unsafe struct AtlStringTraits { }
    /// <summary>
    /// ATL's CFileTimeSpan stores a 64-bit count of 100-nanosecond units and offers arithmetic on
    /// it. This struct stores no span.
    /// </summary>
    public unsafe struct CFileTimeSpan { }
    /// <summary>
    /// In ATL, CStringData is the header in front of a string's characters and holds its string
    /// manager, its lengths and its reference count. This struct has none of these fields.
    /// </summary>
    public unsafe struct CStringData { }
    public unsafe struct MfcStringTraits { }
}

namespace Autodesk.Spatial.Studio.Fdo
{
    public unsafe struct AdaptedStream { }
    public unsafe struct CLineDef { }
}
