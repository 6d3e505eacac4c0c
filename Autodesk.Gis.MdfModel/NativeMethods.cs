/*
 * Flat static entry points over the native node model; most getters and setters resolve the
 * pointer to an MdfNode and read or write a field by its member name. Native strings are treated
 * as pointers to null-terminated UTF-16 text, sub-objects and collections are reached by name, and
 * numeric and enumerated fields are converted to and from text. Parser and host calls forward
 * unchanged to MdfParser.SAX2Parser and HostNative. Create makes an empty node of a kind, and Copy
 * clones a whole subtree.
 */
using System;
using MdfModel;

namespace Autodesk.Gis.MdfModel
{
  /// <summary>
  /// Access to the native map-definition objects, the definition parser, the host allocator and the
  /// text conversion the wrappers use. Fields are read and written by their model member names.
  /// </summary>
  internal static unsafe class NativeMethods
  {
    /// <summary>
    /// Same value as HostNative.CP_UTF8; as a const it is fixed when compiled.
    /// </summary>
    public const uint CP_UTF8 = HostNative.CP_UTF8;

    /// <summary>
    /// Every accessor below goes through this mapping from raw pointer to node.
    /// </summary>
    internal static MdfNode Node( void* p ) { return MdfNode.Of( p ); }
    /// <summary>
    /// Returns the node's native string for the field, which callers read through MdfString_c_str
    /// or ToChars.
    /// </summary>
    static MdfString* Str( void* p, string name ) { return MdfNode.Of( p ).GetNative( name ); }
    /// <summary>
    /// A null value is stored as "", so a cleared field later reads as empty text, not as absent;
    /// otherwise characters are read up to the first null char, so the pointer must address
    /// null-terminated UTF-16 text.
    /// </summary>
    static void Put( void* p, string name, MdfString* value ) { MdfNode.Of( p ).Set( name, value == null ? "" : new string( (char*) value ) ); }

    // Host allocator and text conversion
    public static void* AcDbMalloc( uint size ) { return HostNative.AcDbMalloc( size ); }
    /// <summary>
    /// The host allocator, release and conversion calls pass their arguments unchanged to
    /// HostNative.
    /// </summary>
    public static void acutDelMem( void* p ) { HostNative.acutDelMem( p ); }
    public static int WideCharToMultiByte( uint codePage, uint flags, char* source, int sourceLength, sbyte* target, int targetSize, int defaultChar, int usedDefaultChar )
    {
      return HostNative.WideCharToMultiByte( codePage, flags, source, sourceLength, target, targetSize, defaultChar, usedDefaultChar );
    }
    /// <summary>
    /// Both are plain pointer casts with no copy, so the result is valid only while the native
    /// string is.
    /// </summary>
    public static char* MdfString_c_str( MdfString* s ) { return (char*) s; }
    public static char* ToChars( MdfString* s ) { return (char*) s; }

    // Parser
    public static MdfParser.SAX2Parser* SAX2Parser_new() { return MdfParser.SAX2Parser.Create(); }
    /// <summary>
    /// Each parser call passes the same pointer and arguments to MdfParser.SAX2Parser.
    /// </summary>
    public static void SAX2Parser_initialize( MdfParser.SAX2Parser* p ) { MdfParser.SAX2Parser.Initialize( p ); }
    public static void SAX2Parser_flush( MdfParser.SAX2Parser* p ) { MdfParser.SAX2Parser.Flush( p ); }
    public static void SAX2Parser_parseString( MdfParser.SAX2Parser* p, sbyte* buffer, int length ) { MdfParser.SAX2Parser.ParseString( p, buffer, length ); }
    public static bool SAX2Parser_getSucceeded( MdfParser.SAX2Parser* p ) { return MdfParser.SAX2Parser.GetSucceeded( p ); }
    public static MapDefinition* SAX2Parser_get_Map( MdfParser.SAX2Parser* p ) { return MdfParser.SAX2Parser.GetMap( p ); }
    public static VectorLayerDefinition* SAX2Parser_get_VectorLayerDefinition( MdfParser.SAX2Parser* p ) { return MdfParser.SAX2Parser.GetVectorLayer( p ); }
    public static DrawingLayerDefinition* SAX2Parser_get_DrawingLayerDefinition( MdfParser.SAX2Parser* p ) { return MdfParser.SAX2Parser.GetDrawingLayer( p ); }
    public static GridLayerDefinition* SAX2Parser_get_GridLayerDefinition( MdfParser.SAX2Parser* p ) { return MdfParser.SAX2Parser.GetGridLayer( p ); }

    // Layer definitions
    public static MdfString* VectorLayerDefinition_get_ResourceID( LayerDefinition* p ) { return Str( p, "ResourceID" ); }
    /// <summary>
    /// Typed as LayerDefinition* because only the field name matters, so these work on any layer
    /// definition.
    /// </summary>
    public static void VectorLayerDefinition_put_ResourceID( LayerDefinition* p, MdfString* v ) { Put( p, "ResourceID", v ); }
    public static MdfString* VectorLayerDefinition_get_ResourceVersion( LayerDefinition* p ) { return Str( p, "ResourceVersion" ); }
    public static void VectorLayerDefinition_put_ResourceVersion( LayerDefinition* p, MdfString* v ) { Put( p, "ResourceVersion", v ); }
    public static MdfString* VectorLayerDefinition_get_FeatureName( VectorLayerDefinition* p ) { return Str( p, "FeatureName" ); }
    public static void VectorLayerDefinition_put_FeatureName( VectorLayerDefinition* p, MdfString* v ) { Put( p, "FeatureName", v ); }
    /// <summary>
    /// Only the exact text "NamedExtension" gives 1; "FeatureClass", empty or any other text gives
    /// 0.
    /// </summary>
    public static int VectorLayerDefinition_get_FeatureNameType( VectorLayerDefinition* p ) { return Node( p ).Get( "FeatureNameType" ) == "NamedExtension" ? 1 : 0; }
    /// <summary>
    /// Any value other than 1 is stored as "FeatureClass", so putting 2 and then getting returns 0.
    /// </summary>
    public static void VectorLayerDefinition_put_FeatureNameType( VectorLayerDefinition* p, int v ) { Node( p ).Set( "FeatureNameType", v == 1 ? "NamedExtension" : "FeatureClass" ); }
    public static MdfString* VectorLayerDefinition_get_Geometry( VectorLayerDefinition* p ) { return Str( p, "Geometry" ); }
    public static void VectorLayerDefinition_put_Geometry( VectorLayerDefinition* p, MdfString* v ) { Put( p, "Geometry", v ); }
    public static MdfString* VectorLayerDefinition_get_Url( VectorLayerDefinition* p ) { return Str( p, "Url" ); }
    public static void VectorLayerDefinition_put_Url( VectorLayerDefinition* p, MdfString* v ) { Put( p, "Url", v ); }
    public static MdfString* VectorLayerDefinition_get_ToolTip( VectorLayerDefinition* p ) { return Str( p, "ToolTip" ); }
    public static void VectorLayerDefinition_put_ToolTip( VectorLayerDefinition* p, MdfString* v ) { Put( p, "ToolTip", v ); }
    public static MdfString* VectorLayerDefinition_get_Filter( VectorLayerDefinition* p ) { return Str( p, "Filter" ); }
    public static void VectorLayerDefinition_put_Filter( VectorLayerDefinition* p, MdfString* v ) { Put( p, "Filter", v ); }
    /// <summary>
    /// A vector layer keeps its scale ranges under "VectorScaleRange", as grid layers use
    /// "GridScaleRange"; feature styles sit under "FeatureTypeStyles".
    /// </summary>
    public static MdfCollection* VectorLayerDefinition_get_ScaleRanges( VectorLayerDefinition* p ) { return (MdfCollection*) Node( p ).Sub( "VectorScaleRange" ).Native; }
    public static MdfCollection* VectorLayerDefinition_get_PropertyMappings( VectorLayerDefinition* p ) { return (MdfCollection*) Node( p ).Sub( "PropertyMappings" ).Native; }
    /// <summary>
    /// The defaults match MdfGridScaleRange: 0 for the minimum and MAX_MAP_SCALE for the maximum.
    /// </summary>
    public static double VectorScaleRange_get_MinScale( VectorScaleRange* p ) { return Number( p, "MinScale", 0 ); }
    public static double VectorScaleRange_get_MaxScale( VectorScaleRange* p ) { return Number( p, "MaxScale", MdfVectorScaleRange.MAX_MAP_SCALE ); }
    public static MdfCollection* VectorScaleRange_get_VectorFeatureStyles( VectorScaleRange* p ) { return (MdfCollection*) Node( p ).Sub( "FeatureTypeStyles" ).Native; }

    /// <summary>
    /// Parses with NumberStyles.Float and the invariant culture: "12.5" and "1e6" succeed, while
    /// "", "1,000" and "12,5" return missing.
    /// </summary>
    internal static double Number( void* p, string name, double missing )
    {
      double d;
      return double.TryParse( Node( p ).Get( name ), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d ) ? d : missing;
    }

    // Symbols
    public static MdfString* GetFontName( FontSymbol* p ) { return Str( p, "FontName" ); }
    public static void SetFontName( FontSymbol* p, MdfString* v ) { Put( p, "FontName", v ); }
    /// <summary>
    /// Keeps only the first character, narrowed to its low 8 bits: "A" gives 65 and U+00C8 gives
    /// -56; empty text gives 0.
    /// </summary>
    public static sbyte GetCharacter( FontSymbol* p ) { string s = Node( p ).Get( "Character" ); return s.Length == 0 ? (sbyte) 0 : (sbyte) s[0]; }
    /// <summary>
    /// Zero clears the field; other values pass through byte, so negatives map to 128 to 255. For
    /// example, -56 stores U+00C8 and reads back as -56.
    /// </summary>
    public static void SetCharacter( FontSymbol* p, sbyte v ) { Node( p ).Set( "Character", v == 0 ? "" : ( (char) (byte) v ).ToString() ); }
    public static MdfString* GetForegroundColor( FontSymbol* p ) { return Str( p, "ForegroundColor" ); }
    public static void SetForegroundColor( FontSymbol* p, MdfString* v ) { Put( p, "ForegroundColor", v ); }
    public static MdfString* GetBold( FontSymbol* p ) { return Str( p, "Bold" ); }
    public static void SetBold( FontSymbol* p, MdfString* v ) { Put( p, "Bold", v ); }
    public static MdfString* GetItalic( FontSymbol* p ) { return Str( p, "Italic" ); }
    public static void SetItalic( FontSymbol* p, MdfString* v ) { Put( p, "Italic", v ); }
    public static MdfString* GetUnderlined( FontSymbol* p ) { return Str( p, "Underlined" ); }
    public static void SetUnderlined( FontSymbol* p, MdfString* v ) { Put( p, "Underlined", v ); }
    public static MdfString* GetUnit( Symbol* p ) { return Str( p, "Unit" ); }
    public static void SetUnit( Symbol* p, MdfString* v ) { Put( p, "Unit", v ); }
    public static MdfString* GetSizeContext( Symbol* p ) { return Str( p, "SizeContext" ); }
    public static void SetSizeContext( Symbol* p, MdfString* v ) { Put( p, "SizeContext", v ); }
    public static MdfString* GetSizeX( Symbol* p ) { return Str( p, "SizeX" ); }
    public static void SetSizeX( Symbol* p, MdfString* v ) { Put( p, "SizeX", v ); }
    public static MdfString* GetSizeY( Symbol* p ) { return Str( p, "SizeY" ); }
    public static void SetSizeY( Symbol* p, MdfString* v ) { Put( p, "SizeY", v ); }
    public static MdfString* GetRotation( Symbol* p ) { return Str( p, "Rotation" ); }
    public static void SetRotation( Symbol* p, MdfString* v ) { Put( p, "Rotation", v ); }
    public static MdfString* GetMaintainAspect( Symbol* p ) { return Str( p, "MaintainAspect" ); }
    public static void SetMaintainAspect( Symbol* p, MdfString* v ) { Put( p, "MaintainAspect", v ); }
    public static MdfString* GetInsertionPointX( Symbol* p ) { return Str( p, "InsertionPointX" ); }
    public static void SetInsertionPointX( Symbol* p, MdfString* v ) { Put( p, "InsertionPointX", v ); }
    public static MdfString* GetInsertionPointY( Symbol* p ) { return Str( p, "InsertionPointY" ); }
    public static void SetInsertionPointY( Symbol* p, MdfString* v ) { Put( p, "InsertionPointY", v ); }

    // Rules and grid colours
    public static MdfString* GetLegendLabel( Rule* p ) { return Str( p, "LegendLabel" ); }
    public static void SetLegendLabel( Rule* p, MdfString* v ) { Put( p, "LegendLabel", v ); }
    public static MdfString* GetFilter( Rule* p ) { return Str( p, "Filter" ); }
    public static void SetFilter( Rule* p, MdfString* v ) { Put( p, "Filter", v ); }
    /// <summary>
    /// A missing "Color" sub gives null rather than an exception.
    /// </summary>
    public static GridColor* GetGridColor( GridColorRule* p ) { MdfNode c = Node( p ).Find( "Color" ); return c == null ? null : (GridColor*) c.Native; }
    /// <summary>
    /// Stores v's node directly under "Color", replacing any earlier one; unlike MdfRule.SetSub,
    /// this changes no wrapper ownership and raises no event.
    /// </summary>
    public static void SetGridColor( GridColorRule* p, GridColor* v ) { if( v == null ) Node( p ).Subs.Remove( "Color" ); else Node( p ).Subs["Color"] = Node( v ); }
    public static MdfString* GetBand( GridColorBand* p ) { return Str( p, "Band" ); }
    public static void SetBand( GridColorBand* p, MdfString* v ) { Put( p, "Band", v ); }
    public static MdfString* GetExplicitColor( GridColorExplicit* p ) { return Str( p, "ExplicitColor" ); }
    public static void SetExplicitColor( GridColorExplicit* p, MdfString* v ) { Put( p, "ExplicitColor", v ); }
    /// <summary>
    /// The channel bands are returned as pointers to the existing sub-nodes, not copies.
    /// </summary>
    public static ChannelBand* GetRedBand( GridColorBands* p ) { return (ChannelBand*) Node( p ).Sub( "RedBand" ).Native; }
    public static ChannelBand* GetGreenBand( GridColorBands* p ) { return (ChannelBand*) Node( p ).Sub( "GreenBand" ).Native; }
    public static ChannelBand* GetBlueBand( GridColorBands* p ) { return (ChannelBand*) Node( p ).Sub( "BlueBand" ).Native; }
    /// <summary>
    /// The setters copy v's field values into the existing sub-node instead of linking v, so v
    /// stays a separate node. For example, a target Band "1" and a source Band "3" give "3", and
    /// fields found only in the target keep their values.
    /// </summary>
    public static void SetRedBand( GridColorBands* p, ChannelBand* v ) { CopyFields( v, Node( p ).Sub( "RedBand" ) ); }
    public static void SetGreenBand( GridColorBands* p, ChannelBand* v ) { CopyFields( v, Node( p ).Sub( "GreenBand" ) ); }
    public static void SetBlueBand( GridColorBands* p, ChannelBand* v ) { CopyFields( v, Node( p ).Sub( "BlueBand" ) ); }

    /// <summary>
    /// Copies field values only; the source's subs and items are not copied.
    /// </summary>
    static void CopyFields( void* source, MdfNode target )
    {
      foreach( var kv in Node( source ).Values )
        target.Set( kv.Key, kv.Value );
    }

    /// <summary>Generic field access for the wrappers that read a field by its member name.</summary>
    internal static string GetString( void* p, string name ) { return Node( p ).Get( name ); }
    /// <summary>
    /// MdfObject.GetField and SetField use these; no conversion is applied.
    /// </summary>
    internal static void SetString( void* p, string name, string value ) { Node( p ).Set( name, value ); }

    /// <summary>A new native object of the given kind; a copy constructor when a source is given.</summary>
    internal static void* Create( string kind ) { return new MdfNode( kind ).Native; }
    /// <summary>
    /// Create's node holds only its kind, which later decides the wrapper class in MdfObject.Wrap;
    /// Copy is deep, so the copy shares no node with the source and edits to one do not reach the
    /// other.
    /// </summary>
    internal static void* Copy( void* source ) { return DeepCopy( Node( source ) ).Native; }

    /// <summary>
    /// Recursively copies the Kind, every field, every named sub and every item in order, so Wrap
    /// picks the same classes for the copy.
    /// </summary>
    static MdfNode DeepCopy( MdfNode n )
    {
      MdfNode c = new MdfNode( n.Kind );
      foreach( var kv in n.Values )
        c.Set( kv.Key, kv.Value );
      foreach( var kv in n.Subs )
        c.Subs[kv.Key] = DeepCopy( kv.Value );
      foreach( MdfNode item in n.Items )
        c.Items.Add( DeepCopy( item ) );
      return c;
    }
  }
}
