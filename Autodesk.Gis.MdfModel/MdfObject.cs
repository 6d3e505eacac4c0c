/*
 * Managed wrappers over native map-definition nodes, with ownership, change events and a wrapper
 * list kept in step with a native list. MdfObject holds a raw node pointer, reads and writes named
 * fields through NativeMethods, and raises ModelChanged after each write. Wrap turns any node
 * pointer into the wrapper class chosen by the node's Kind. MdfObjectCollection keeps an ArrayList
 * of wrappers at the same indices as the native Items list, so each edit is applied to both lists
 * at the same position before it is reported. Ownership moves one way: a wrapper that created or
 * cloned its node destroys it on Dispose, until ReleaseOwnership hands the node to a collection or
 * parent.
 */
using System;
using System.Collections;

namespace Autodesk.Gis.MdfModel
{
  public class MdfCollectionChangedEventArgs : EventArgs
  {
    public MdfCollectionChangedEventArgs( object pCollection, object pItem, MdfCollectionChange change, int nOldIndex, int nNewIndex )
    {
      Change = change;
      OldIndex = nOldIndex;
      NewIndex = nNewIndex;
    }
    public MdfCollectionChange Change { get; private set; }
    public int OldIndex { get; private set; }
    public int NewIndex { get; private set; }
  }

  public class MapDefinitionChangedEventArgs : EventArgs
  {
  }

  /// <summary>
  /// Owner of a native object: Dispose destroys it when this wrapper created it (m_bDispose); objects
  /// that belong to a parser or to a collection are left to their owner.
  /// </summary>
  public abstract class MdfDisposable : IDisposable
  {
    /// <summary>
    /// True only while this wrapper must destroy its native node; parameterless constructors and
    /// Clone set it, and Dispose and ReleaseOwnership clear it.
    /// </summary>
    protected bool m_bDispose;

    /// <summary>
    /// Destroys at most once, because the flag is cleared afterwards and a second call does
    /// nothing; for a wrapper that never owned its node, Dispose is a no-op.
    /// </summary>
    public void Dispose()
    {
      if( m_bDispose )
        Destroy();
      m_bDispose = false;
    }

    /// <summary>
    /// Empty here so Dispose is harmless for types with nothing native to free; MdfObject overrides
    /// it.
    /// </summary>
    public virtual void Destroy()
    {
    }
  }

  /// <summary>
  /// Base of every managed wrapper over a native map-definition object.
  /// </summary>
  public abstract class MdfObject : MdfDisposable, ICloneable
  {
    /// <summary>
    /// Every field read, write and sub-object lookup starts from this pointer, and Destroy sets it
    /// to null.
    /// </summary>
    unsafe void* m_pvObject;

    public event MapDefinitionChangedEventHandler ModelChanged;

    /// <summary>
    /// The pointer is stored as given and ownership is not taken, so m_bDispose stays false unless
    /// a creating constructor or Clone sets it.
    /// </summary>
    unsafe public MdfObject( void* pvObject )
    {
      m_pvObject = pvObject;
    }

    unsafe public void* GetInternalObject()
    {
      return m_pvObject;
    }

    /// <summary>Copies the native object (and everything it holds) into a new wrapper.</summary>
    unsafe public virtual object Clone()
    {
      // Wrap picks the class from the copy's Kind, not from this wrapper's runtime type, so a
      // copied "Mark" node comes back as MdfMarkSymbol; setting m_bDispose makes the clone own its
      // deep copy.
      MdfObject clone = Wrap( NativeMethods.Copy( m_pvObject ) );
      clone.m_bDispose = true;
      return clone;
    }

    unsafe public override void Destroy()
    {
      // The null check and the reset below make a repeated Destroy a no-op.
      if( m_pvObject != null )
        NativeMethods.Node( m_pvObject ).Destroy();
      m_pvObject = null;
    }

    /// <summary>The native object now belongs to a collection or another object.</summary>
    internal void ReleaseOwnership()
    {
      // Called before a node is stored in a collection or under a parent, so disposing this
      // wrapper later no longer destroys a node that the parent still references.
      m_bDispose = false;
    }

    protected void RaiseModelChanged()
    {
      // The sender is this wrapper and the arguments are new and empty; with no subscribers
      // nothing happens.
      if( ModelChanged != null )
        ModelChanged( this, new MapDefinitionChangedEventArgs() );
    }

    /// <summary>
    /// Re-raises another object's event with this wrapper as sender, keeping that object's
    /// arguments.
    /// </summary>
    protected void OnModelChanged( object pSource, MapDefinitionChangedEventArgs pArgs )
    {
      if( ModelChanged != null )
        ModelChanged( this, pArgs );
    }

    /// <summary>
    /// The change kind and indices are dropped, so owners learn only that something in the model
    /// changed; grid layers, styles and line rules subscribe this to their collections.
    /// </summary>
    protected void OnCollectionChanged( object pSource, MdfCollectionChangedEventArgs pArgs )
    {
      RaiseModelChanged();
    }

    protected string GetField( string name ) { unsafe { return NativeMethods.GetString( m_pvObject, name ); } }

    /// <summary>
    /// The native node is written before ModelChanged fires, so handlers already see the new value.
    /// </summary>
    protected void SetField( string name, string value ) { unsafe { NativeMethods.SetString( m_pvObject, name, value ); } RaiseModelChanged(); }

    /// <summary>The wrapper of the object held under the name, or null when there is none.</summary>
    unsafe protected MdfObject GetSub( string name )
    {
      // Each call builds a new wrapper, so two reads of the same sub-object return different
      // instances, and a handler attached to one is not on the other.
      global::MdfModel.MdfNode n = NativeMethods.Node( m_pvObject ).Find( name );
      return n == null ? null : Wrap( n.Native );
    }

    /// <summary>A wrapper of the class that matches the native object's kind.</summary>
    unsafe internal static MdfObject Wrap( void* p )
    {
      // A null pointer gives null, so lookups of absent sub-objects pass straight through.
      if( p == null )
        return null;
      // Kind strings must match those used with NativeMethods.Create; for example,
      // Create("LineRule") makes a node that comes back here as MdfLineRule.
      switch( NativeMethods.Node( p ).Kind )
      {
        case "VectorScaleRange": return new MdfVectorScaleRange( (global::MdfModel.VectorScaleRange*) p );
        case "GridScaleRange": return new MdfGridScaleRange( p );
        case "PointTypeStyle": return new MdfPointTypeStyle( (global::MdfModel.FeatureTypeStyle*) p );
        case "LineTypeStyle": return new MdfLineTypeStyle( (global::MdfModel.FeatureTypeStyle*) p );
        case "AreaTypeStyle": return new MdfAreaTypeStyle( (global::MdfModel.FeatureTypeStyle*) p );
        case "PointRule": return new MdfPointRule( (global::MdfModel.Rule*) p );
        case "LineRule": return new MdfLineRule( (global::MdfModel.Rule*) p );
        case "AreaRule": return new MdfAreaRule( (global::MdfModel.Rule*) p );
        case "ColorRule": return new MdfGridColorRule( (global::MdfModel.GridColorRule*) p );
        case "PointSymbolization2D": return new MdfPointSymbolization2D( p );
        case "LineSymbolization2D": return new MdfLineSymbolization2D( p );
        case "AreaSymbolization2D": return new MdfAreaSymbolization2D( p );
        case "Label": return new MdfLabel( p );
        case "PropertyMapping": return new MdfNameStringPair( p );
        case "Mark": return new MdfMarkSymbol( p );
        case "Font": return new MdfFontSymbol( (global::MdfModel.FontSymbol*) p );
        case "Text": return new MdfTextSymbol( p );
        case "ColorStyle": return new MdfGridColorStyle( p );
        case "SurfaceStyle": return new MdfGridSurfaceStyle( p );
        case "GridColorBand": return new MdfGridColorBand( (global::MdfModel.GridColorBand*) p );
        case "GridColorBands": return new MdfGridColorBands( (global::MdfModel.GridColorBands*) p );
        case "GridColorExplicit": return new MdfGridColorExplicit( (global::MdfModel.GridColorExplicit*) p );
        case "VectorLayerDefinition": return new MdfVectorLayerDefinition( (global::MdfModel.VectorLayerDefinition*) p );
        case "GridLayerDefinition": return new MdfGridLayerDefinition( (global::MdfModel.GridLayerDefinition*) p );
        // Any kind not listed, including a misspelt one, becomes a plain MdfSymbol instead of
        // failing, so a typed cast by the caller then throws InvalidCastException.
        default: return new MdfSymbol( (global::MdfModel.Symbol*) p );
      }
    }
  }

  /// <summary>
  /// A managed list over a native collection: the items are wrapped once, and every change goes to the
  /// native collection too and is reported through CollectionChanged.
  /// </summary>
  public class MdfObjectCollection : MdfCollectionEventBase
  {
    /// <summary>
    /// Each mutator changes the native list first and then this list, so both hold the same node at
    /// every index.
    /// </summary>
    readonly ArrayList m_items = new ArrayList();
    unsafe readonly global::MdfModel.MdfCollection* m_pCollection;

    unsafe public MdfObjectCollection( object pOwner, global::MdfModel.MdfCollection* pCollection )
    {
      m_pCollection = pCollection;
      // Wraps every existing native item in order, so index i here and in the native list refer to
      // the same node.
      foreach( global::MdfModel.MdfNode item in NativeMethods.Node( pCollection ).Items )
        m_items.Add( MdfObject.Wrap( item.Native ) );
    }

    unsafe global::MdfModel.MdfNode NativeItem( object value )
    {
      MdfObject o = (MdfObject) value;
      // Ownership is released first because the native collection is about to reference the node;
      // a null or non-MdfObject value throws here, before either list changes.
      o.ReleaseOwnership();
      return NativeMethods.Node( o.GetInternalObject() );
    }

    /// <summary>
    /// Fetched from the native collection on every access rather than cached.
    /// </summary>
    unsafe System.Collections.Generic.List<global::MdfModel.MdfNode> NativeItems { get { return NativeMethods.Node( m_pCollection ).Items; } }

    public override object this[int index]
    {
      get { return m_items[index]; }
      set
      {
        // The old value is captured before the overwrite so the change report can carry both.
        object old = m_items[index];
        NativeItems[index] = NativeItem( value );
        m_items[index] = value;
        OnSet( index, old, value );
      }
    }
    /// <summary>
    /// The new item goes at the end: with 3 items it is inserted at index 3 and 3 is returned.
    /// </summary>
    public override int Add( object value ) { int i = m_items.Count; Insert( i, value ); return i; }
    public override void Insert( int index, object value )
    {
      NativeItems.Insert( index, NativeItem( value ) );
      m_items.Insert( index, value );
      OnInsert( index, value );
    }
    public override void RemoveAt( int index )
    {
      object old = m_items[index];
      // The removed native node is only unlinked, not destroyed, and the removed wrapper does not
      // get ownership back.
      NativeItems.RemoveAt( index );
      m_items.RemoveAt( index );
      OnRemove( index, old );
    }
    /// <summary>
    /// Only the first match is removed; a value not in the list is ignored and no event is raised.
    /// </summary>
    public override void Remove( object value ) { int i = m_items.IndexOf( value ); if( i >= 0 ) RemoveAt( i ); }
    public override void Clear() { NativeItems.Clear(); m_items.Clear(); OnClear(); }
    /// <summary>
    /// Searches compare wrappers, not native nodes.
    /// </summary>
    public override bool Contains( object value ) { return m_items.Contains( value ); }
    public override int IndexOf( object value ) { return m_items.IndexOf( value ); }
    public override int Count { get { return m_items.Count; } }
    public override IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    public override void CopyTo( Array array, int index ) { m_items.CopyTo( array, index ); }
  }

  /// <summary>
  /// The typed collections add nothing to the base and check no item type, so any MdfObject can be
  /// inserted.
  /// </summary>
  public class MdfVectorScaleRangeCollection : MdfObjectCollection
  {
    unsafe public MdfVectorScaleRangeCollection( object pOwner, global::MdfModel.MdfCollection* p ) : base( pOwner, p ) { }
  }
  public class MdfFeatureTypeStyleCollection : MdfObjectCollection
  {
    unsafe public MdfFeatureTypeStyleCollection( object pOwner, global::MdfModel.MdfCollection* p ) : base( pOwner, p ) { }
  }
  public class MdfRuleCollection : MdfObjectCollection
  {
    unsafe public MdfRuleCollection( object pOwner, global::MdfModel.MdfCollection* p ) : base( pOwner, p ) { }
  }
  public class MdfNameStringPairCollection : MdfObjectCollection
  {
    unsafe public MdfNameStringPairCollection( object pOwner, global::MdfModel.MdfCollection* p ) : base( pOwner, p ) { }
  }
  public class MdfLineSymbolizationCollection : MdfObjectCollection
  {
    unsafe public MdfLineSymbolizationCollection( object pOwner, global::MdfModel.MdfCollection* p ) : base( pOwner, p ) { }
  }
  public class MdfGridScaleRangeCollection : MdfObjectCollection
  {
    unsafe public MdfGridScaleRangeCollection( object pOwner, global::MdfModel.MdfCollection* p ) : base( pOwner, p ) { }
  }
}
