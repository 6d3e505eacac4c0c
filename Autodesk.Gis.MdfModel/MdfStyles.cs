/*
 * Typed wrappers for layer definitions, scale ranges, styles, rules, symbolizations and symbols,
 * each reading and writing named fields of its native node through GetField and SetField.
 * Sub-objects are fetched by name on every access and wrapped fresh, either by Wrap, which picks
 * the class from the node's Kind, or by a fixed class. Types that own a list build an
 * MdfObjectCollection over the native sub-collection in their constructor and hook its
 * CollectionChanged to OnCollectionChanged, so list edits raise ModelChanged on the owner.
 * Parameterless constructors create a native node of the matching kind and set m_bDispose, and the
 * wrapper owns that node until a collection or SetSub releases it. MdfLengthConversion converts
 * lengths into metres.
 */
using System;

namespace Autodesk.Gis.MdfModel
{
  public abstract class MdfLayerDefinition : MdfObject
  {
    unsafe public MdfLayerDefinition( global::MdfModel.LayerDefinition* pLayer ) : base( pLayer ) { }
    /// <summary>
    /// Read-only, so this member never raises ModelChanged.
    /// </summary>
    public string ResourceID { get { return GetField( "ResourceID" ); } }
  }

  public partial class MdfVectorLayerDefinition
  {
    private MdfVectorScaleRangeCollection m_pcollScaleRanges;
    private MdfNameStringPairCollection m_pspcollPropertyMappings;

    /// <summary>
    /// Fields are written straight through NativeMethods rather than SetField, so no ModelChanged
    /// is raised while the object is built.
    /// </summary>
    unsafe public MdfVectorLayerDefinition( string strResourceID, string strFeatureName )
      : this( (global::MdfModel.VectorLayerDefinition*) NativeMethods.Create( "VectorLayerDefinition" ) )
    {
      NativeMethods.SetString( GetInternalObject(), "ResourceID", strResourceID );
      NativeMethods.SetString( GetInternalObject(), "FeatureName", strFeatureName );
    }

    /// <summary>
    /// The collection arguments are dropped and only a plain model change is reported.
    /// </summary>
    private void OnNameStringPairCollectionChanged( object pSource, MdfCollectionChangedEventArgs pArgs )
    {
      RaiseModelChanged();
    }
  }

  public class MdfDrawingLayerDefinition : MdfLayerDefinition
  {
    unsafe public MdfDrawingLayerDefinition( global::MdfModel.DrawingLayerDefinition* pLayer ) : base( (global::MdfModel.LayerDefinition*) pLayer ) { }
  }

  public class MdfGridLayerDefinition : MdfLayerDefinition
  {
    MdfGridScaleRangeCollection m_collScaleRanges;
    unsafe public MdfGridLayerDefinition( global::MdfModel.GridLayerDefinition* pLayer ) : base( (global::MdfModel.LayerDefinition*) pLayer )
    {
      // The scale ranges live in the layer node's "GridScaleRange" sub-collection, and the wrapper
      // list is filled once here from its current items.
      m_collScaleRanges = new MdfGridScaleRangeCollection( this, (global::MdfModel.MdfCollection*) NativeMethods.Node( pLayer ).Sub( "GridScaleRange" ).Native );
      // Without this subscription, adding or removing a scale range would not raise the layer's
      // ModelChanged.
      m_collScaleRanges.CollectionChanged += new MDFCollectionChangedEventHandler( OnCollectionChanged );
    }
    public string FeatureName { get { return GetField( "FeatureName" ); } }
    public string Geometry { get { return GetField( "Geometry" ); } }
    public MdfGridScaleRangeCollection ScaleRanges { get { return m_collScaleRanges; } }
  }

  public class MdfMapDefinition : MdfObject
  {
    unsafe public MdfMapDefinition( global::MdfModel.MapDefinition* pMap ) : base( pMap ) { }
  }

  public partial class MdfVectorScaleRange
  {
    private MdfFeatureTypeStyleCollection m_collFeatureTypeStyles;

    private void OnStyleCollectionChanged( object pSource, MdfCollectionChangedEventArgs pArgs )
    {
      RaiseModelChanged();
    }
  }

  public class MdfGridScaleRange : MdfObject
  {
    unsafe public MdfGridScaleRange( void* p ) : base( p ) { }
    /// <summary>
    /// The stored text is parsed with the invariant culture: "5000" yields 5000, while empty or
    /// unparseable text such as "1,5" yields 0.
    /// </summary>
    unsafe public double MinScale { get { return NativeMethods.Number( GetInternalObject(), "MinScale", 0 ); } }
    /// <summary>
    /// Falls back to MdfVectorScaleRange.MAX_MAP_SCALE when the text does not parse, the same
    /// default NativeMethods uses for vector scale ranges.
    /// </summary>
    unsafe public double MaxScale { get { return NativeMethods.Number( GetInternalObject(), "MaxScale", MdfVectorScaleRange.MAX_MAP_SCALE ); } }
    /// <summary>
    /// GetSub wraps by Kind, so a node under this name with another kind makes the cast throw
    /// InvalidCastException; when there is no node, the result is null.
    /// </summary>
    public MdfGridColorStyle ColorStyle { get { return (MdfGridColorStyle) GetSub( "ColorStyle" ); } }
    public MdfGridSurfaceStyle SurfaceStyle { get { return (MdfGridSurfaceStyle) GetSub( "SurfaceStyle" ); } }
  }

  public class MdfGridColorStyle : MdfObject
  {
    MdfRuleCollection m_collRules;
    unsafe public MdfGridColorStyle( void* p ) : base( p )
    {
      // The rules list mirrors the native "Rules" sub-collection, and its changes reach this
      // style's ModelChanged through OnCollectionChanged.
      m_collRules = new MdfRuleCollection( this, (global::MdfModel.MdfCollection*) NativeMethods.Node( p ).Sub( "Rules" ).Native );
      m_collRules.CollectionChanged += new MDFCollectionChangedEventHandler( OnCollectionChanged );
    }
    public MdfRuleCollection Rules { get { return m_collRules; } }
  }

  public class MdfGridSurfaceStyle : MdfObject
  {
    unsafe public MdfGridSurfaceStyle( void* p ) : base( p ) { }
    public string Band { get { return GetField( "Band" ); } }
  }

  public abstract class MdfFeatureTypeStyle : MdfObject
  {
    MdfRuleCollection m_collRules;
    /// <summary>
    /// Protected: subclasses pass a node of their own kind, as the three below do.
    /// </summary>
    unsafe protected MdfFeatureTypeStyle( global::MdfModel.FeatureTypeStyle* p ) : base( p )
    {
      m_collRules = new MdfRuleCollection( this, (global::MdfModel.MdfCollection*) NativeMethods.Node( p ).Sub( "Rules" ).Native );
      m_collRules.CollectionChanged += new MDFCollectionChangedEventHandler( OnCollectionChanged );
    }
    public MdfRuleCollection Rules { get { return m_collRules; } }
  }

  public class MdfPointTypeStyle : MdfFeatureTypeStyle
  {
    /// <summary>
    /// Wrap maps the kind "PointTypeStyle" back to MdfPointTypeStyle, so clones and lookups of this
    /// node keep the class; the flag is set after the chained constructor so the new wrapper owns
    /// its node.
    /// </summary>
    unsafe public MdfPointTypeStyle() : this( (global::MdfModel.FeatureTypeStyle*) NativeMethods.Create( "PointTypeStyle" ) ) { m_bDispose = true; }
    unsafe public MdfPointTypeStyle( global::MdfModel.FeatureTypeStyle* p ) : base( p ) { }
  }

  public class MdfLineTypeStyle : MdfFeatureTypeStyle
  {
    unsafe public MdfLineTypeStyle() : this( (global::MdfModel.FeatureTypeStyle*) NativeMethods.Create( "LineTypeStyle" ) ) { m_bDispose = true; }
    unsafe public MdfLineTypeStyle( global::MdfModel.FeatureTypeStyle* p ) : base( p ) { }
  }

  public class MdfAreaTypeStyle : MdfFeatureTypeStyle
  {
    unsafe public MdfAreaTypeStyle() : this( (global::MdfModel.FeatureTypeStyle*) NativeMethods.Create( "AreaTypeStyle" ) ) { m_bDispose = true; }
    unsafe public MdfAreaTypeStyle( global::MdfModel.FeatureTypeStyle* p ) : base( p ) { }
  }

  public abstract class MdfRule : MdfObject
  {
    unsafe protected MdfRule( global::MdfModel.Rule* p ) : base( p ) { }
    /// <summary>
    /// The setters go through SetField and so raise ModelChanged.
    /// </summary>
    public string LegendLabel { get { return GetField( "LegendLabel" ); } set { SetField( "LegendLabel", value ); } }
    public string Filter { get { return GetField( "Filter" ); } set { SetField( "Filter", value ); } }

    /// <summary>
    /// The concrete rules use this to attach or clear a single named sub-object.
    /// </summary>
    unsafe protected void SetSub( string name, MdfObject value )
    {
      global::MdfModel.MdfNode n = NativeMethods.Node( GetInternalObject() );
      // A null value removes the named entry, so the matching getter later returns null.
      if( value == null )
        n.Subs.Remove( name );
      else
      {
        // The rule now references the node, so the value's wrapper must stop owning it; any node
        // previously stored under the name is replaced, not destroyed.
        value.ReleaseOwnership();
        n.Subs[name] = NativeMethods.Node( value.GetInternalObject() );
      }
      RaiseModelChanged();
    }
  }

  public class MdfPointRule : MdfRule
  {
    unsafe public MdfPointRule() : this( (global::MdfModel.Rule*) NativeMethods.Create( "PointRule" ) ) { m_bDispose = true; }
    unsafe public MdfPointRule( global::MdfModel.Rule* p ) : base( p ) { }
    /// <summary>
    /// Getter and setter use the same name, which is also the Kind that Wrap maps to
    /// MdfPointSymbolization2D; setting and then getting yields a new wrapper of the same node, not
    /// the instance that was set.
    /// </summary>
    public MdfPointSymbolization2D Symbolization
    {
      get { return (MdfPointSymbolization2D) GetSub( "PointSymbolization2D" ); }
      set { SetSub( "PointSymbolization2D", value ); }
    }
  }

  public class MdfAreaRule : MdfRule
  {
    unsafe public MdfAreaRule() : this( (global::MdfModel.Rule*) NativeMethods.Create( "AreaRule" ) ) { m_bDispose = true; }
    unsafe public MdfAreaRule( global::MdfModel.Rule* p ) : base( p ) { }
    public MdfAreaSymbolization2D Symbolization
    {
      get { return (MdfAreaSymbolization2D) GetSub( "AreaSymbolization2D" ); }
      set { SetSub( "AreaSymbolization2D", value ); }
    }
  }

  public class MdfLineRule : MdfRule
  {
    MdfLineSymbolizationCollection m_collSymbolizations;
    unsafe public MdfLineRule() : this( (global::MdfModel.Rule*) NativeMethods.Create( "LineRule" ) ) { m_bDispose = true; }
    unsafe public MdfLineRule( global::MdfModel.Rule* p ) : base( p )
    {
      // Point and area rules hold one symbolization under a name, but a line rule keeps a list
      // under "Symbolizations" whose changes are reported like the other collections.
      m_collSymbolizations = new MdfLineSymbolizationCollection( this, (global::MdfModel.MdfCollection*) NativeMethods.Node( p ).Sub( "Symbolizations" ).Native );
      m_collSymbolizations.CollectionChanged += new MDFCollectionChangedEventHandler( OnCollectionChanged );
    }
    public MdfLineSymbolizationCollection Symbolizations { get { return m_collSymbolizations; } }
  }

  public partial class MdfGridColorRule
  {
    /// <summary>
    /// "ColorRule" is the kind Wrap maps to MdfGridColorRule.
    /// </summary>
    unsafe public MdfGridColorRule() : this( (global::MdfModel.GridColorRule*) NativeMethods.Create( "ColorRule" ) ) { m_bDispose = true; }

    /// <summary>The wrapper that matches the native colour's concrete kind (band, bands or explicit).</summary>
    unsafe private MdfGridColor CreateMdfGridColor( global::MdfModel.GridColor* pGridColor )
    {
      // Wrap maps "GridColorBand", "GridColorBands" and "GridColorExplicit" to the three colour
      // classes; a null pointer gives null, and any other kind falls to MdfSymbol, so the cast
      // throws InvalidCastException.
      return (MdfGridColor) Wrap( pGridColor );
    }
  }

  public partial class MdfGridColorBand
  {
    unsafe public MdfGridColorBand() : this( (global::MdfModel.GridColorBand*) NativeMethods.Create( "GridColorBand" ) ) { m_bDispose = true; }
  }

  public partial class MdfGridColorBands
  {
    unsafe public MdfGridColorBands() : this( (global::MdfModel.GridColorBands*) NativeMethods.Create( "GridColorBands" ) ) { m_bDispose = true; }
  }

  public partial class MdfGridColorExplicit
  {
    unsafe public MdfGridColorExplicit() : this( (global::MdfModel.GridColorExplicit*) NativeMethods.Create( "GridColorExplicit" ) ) { m_bDispose = true; }
  }

  public class MdfChannelBand : MdfObject
  {
    /// <summary>
    /// No Wrap case yields this class; it is built directly from a ChannelBand pointer.
    /// </summary>
    unsafe public MdfChannelBand( global::MdfModel.ChannelBand* p ) : base( p ) { }
    public string Band { get { return GetField( "Band" ); } set { SetField( "Band", value ); } }
  }

  public class MdfPointSymbolization2D : MdfObject
  {
    unsafe public MdfPointSymbolization2D( void* p ) : base( p ) { }
    /// <summary>The symbol drawn at the point (a mark, a font character, ...).</summary>
    unsafe public MdfSymbol Symbol
    {
      get
      {
        // Returns the first entry of the node's Subs, whatever its name, wrapped by Kind, and null
        // when Subs is empty; a first entry whose kind maps to a non-symbol class makes the cast
        // throw.
        foreach( var kv in NativeMethods.Node( GetInternalObject() ).Subs )
          return (MdfSymbol) Wrap( kv.Value.Native );
        return null;
      }
    }
  }

  public class MdfStroke : MdfObject
  {
    unsafe public MdfStroke( void* p ) : base( p ) { }
    /// <summary>
    /// Values stay text; Thickness and Color are not parsed or checked here.
    /// </summary>
    public string LineStyle { get { return GetField( "LineStyle" ); } set { SetField( "LineStyle", value ); } }
    public string Thickness { get { return GetField( "Thickness" ); } set { SetField( "Thickness", value ); } }
    public string Color { get { return GetField( "Color" ); } set { SetField( "Color", value ); } }
  }

  /// <summary>
  /// Inherits the stroke fields; Wrap maps "LineSymbolization2D" nodes to this class.
  /// </summary>
  public class MdfLineSymbolization2D : MdfStroke
  {
    unsafe public MdfLineSymbolization2D( void* p ) : base( p ) { }
  }

  public class MdfFill : MdfObject
  {
    unsafe public MdfFill( void* p ) : base( p ) { }
    public string FillPattern { get { return GetField( "FillPattern" ); } }
    public string ForegroundColor { get { return GetField( "ForegroundColor" ); } set { SetField( "ForegroundColor", value ); } }
  }

  public class MdfAreaSymbolization2D : MdfObject
  {
    unsafe public MdfAreaSymbolization2D( void* p ) : base( p ) { }
    /// <summary>
    /// Built with a fixed class instead of Wrap, so the sub-node's Kind does not matter; a missing
    /// "Fill" or "Stroke" sub gives null.
    /// </summary>
    unsafe public MdfFill Fill { get { var n = NativeMethods.Node( GetInternalObject() ).Find( "Fill" ); return n == null ? null : new MdfFill( n.Native ); } }
    unsafe public MdfStroke Stroke { get { var n = NativeMethods.Node( GetInternalObject() ).Find( "Stroke" ); return n == null ? null : new MdfStroke( n.Native ); } }
  }

  public class MdfSymbol : MdfObject
  {
    unsafe public MdfSymbol( global::MdfModel.Symbol* p ) : base( p ) { }
    /// <summary>
    /// The raw native kind; for nodes that Wrap sent to the MdfSymbol default, this is the only way
    /// to tell them apart.
    /// </summary>
    unsafe public string Kind { get { return NativeMethods.Node( GetInternalObject() ).Kind; } }
    public string SizeX { get { return GetField( "SizeX" ); } }
    public string SizeY { get { return GetField( "SizeY" ); } }
    public string Rotation { get { return GetField( "Rotation" ); } }
    /// <summary>
    /// Enum.TryParse is case-sensitive here: "Inches" gives Inches, while "inches", empty or
    /// unknown text falls back to Points; numeric text also parses, as the enum's underlying value.
    /// </summary>
    public MdfLengthUnit Unit { get { MdfLengthUnit u; return Enum.TryParse( GetField( "Unit" ), out u ) ? u : MdfLengthUnit.Points; } }
    /// <summary>
    /// Uses the same parsing rule, with DeviceUnits as the fallback.
    /// </summary>
    public MdfSizeContext SizeContext { get { MdfSizeContext c; return Enum.TryParse( GetField( "SizeContext" ), out c ) ? c : MdfSizeContext.DeviceUnits; } }
  }

  public class MdfMarkSymbol : MdfSymbol
  {
    unsafe public MdfMarkSymbol( void* p ) : base( (global::MdfModel.Symbol*) p ) { }
    public string Shape { get { return GetField( "Shape" ); } }
    /// <summary>
    /// Follows the MdfAreaSymbolization2D pattern, but the outline is the sub named "Edge", not
    /// "Stroke".
    /// </summary>
    unsafe public MdfFill Fill { get { var n = NativeMethods.Node( GetInternalObject() ).Find( "Fill" ); return n == null ? null : new MdfFill( n.Native ); } }
    unsafe public MdfStroke Edge { get { var n = NativeMethods.Node( GetInternalObject() ).Find( "Edge" ); return n == null ? null : new MdfStroke( n.Native ); } }
  }

  public partial class MdfFontSymbol
  {
    /// <summary>
    /// "Font" is the kind Wrap maps to MdfFontSymbol.
    /// </summary>
    unsafe public MdfFontSymbol() : this( (global::MdfModel.FontSymbol*) NativeMethods.Create( "Font" ) ) { m_bDispose = true; }
  }

  public class MdfTextSymbol : MdfSymbol
  {
    unsafe public MdfTextSymbol( void* p ) : base( (global::MdfModel.Symbol*) p ) { }
    /// <summary>
    /// Every text property is read-only and returned as stored, so Bold, Italic and Underlined are
    /// strings, not booleans.
    /// </summary>
    public string Text { get { return GetField( "Text" ); } }
    public string FontName { get { return GetField( "FontName" ); } }
    public string ForegroundColor { get { return GetField( "ForegroundColor" ); } }
    public string BackgroundColor { get { return GetField( "BackgroundColor" ); } }
    public string BackgroundStyle { get { return GetField( "BackgroundStyle" ); } }
    public string HorizontalAlignment { get { return GetField( "HorizontalAlignment" ); } }
    public string VerticalAlignment { get { return GetField( "VerticalAlignment" ); } }
    public string Bold { get { return GetField( "Bold" ); } }
    public string Italic { get { return GetField( "Italic" ); } }
    public string Underlined { get { return GetField( "Underlined" ); } }
  }

  public class MdfLabel : MdfObject
  {
    unsafe public MdfLabel( void* p ) : base( p ) { }
    /// <summary>
    /// The label's symbol is the sub named "Text", wrapped as MdfTextSymbol whatever its Kind, and
    /// null when absent.
    /// </summary>
    unsafe public MdfTextSymbol Symbol { get { var n = NativeMethods.Node( GetInternalObject() ).Find( "Text" ); return n == null ? null : new MdfTextSymbol( n.Native ); } }
  }

  public class MdfNameStringPair : MdfObject
  {
    unsafe public MdfNameStringPair( void* p ) : base( p ) { }
    /// <summary>
    /// Read-only; Wrap maps "PropertyMapping" nodes to this class.
    /// </summary>
    public string Name { get { return GetField( "Name" ); } }
    public string Value { get { return GetField( "Value" ); } }
  }

  public static class MdfLengthConversion
  {
    /// <summary>Converts a length in the given unit to metres.</summary>
    public static double UnitToMeters( MdfLengthUnit unit, double value )
    {
      // Multiplies by metres per unit: 2 Feet gives 0.6096 and 5 Kilometers gives 5000. Points use
      // 1/72 inch, so 72 points give 0.0254. Any unit not listed is returned unchanged.
      switch( unit )
      {
        case MdfLengthUnit.Millimeters: return value * 0.001;
        case MdfLengthUnit.Centimeters: return value * 0.01;
        case MdfLengthUnit.Kilometers: return value * 1000.0;
        case MdfLengthUnit.Inches: return value * 0.0254;
        case MdfLengthUnit.Feet: return value * 0.3048;
        case MdfLengthUnit.Yards: return value * 0.9144;
        case MdfLengthUnit.Miles: return value * 1609.344;
        case MdfLengthUnit.Points: return value * 0.0254 / 72.0;
        default: return value;
      }
    }
  }
}
