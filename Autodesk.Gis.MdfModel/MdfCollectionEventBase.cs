/*
 * Declares the event delegates and the enums for collection changes, length units and size
 * contexts, plus an abstract non-generic IList base for collections that announce their changes.
 * Derived classes hold the items and implement the list members, then call OnInsert, OnRemove,
 * OnSet or OnClear after each change. Those helpers build MdfCollectionChangedEventArgs carrying
 * the value, the kind of change, the old index and the new index, with -1 in whichever index does
 * not apply.
 */
using System.Collections;

namespace Autodesk.Gis.MdfModel
{
  public delegate void MDFCollectionChangedEventHandler( object pSource, MdfCollectionChangedEventArgs pArgs );
  public delegate void MapDefinitionChangedEventHandler( object pSource, MapDefinitionChangedEventArgs pArgs );

  public enum MdfCollectionChange
  {
    Added,
    Removed,
    Reordered,
    Cleared,
  }

  public enum MdfLengthUnit
  {
    Millimeters = 0,
    Centimeters = 1,
    Meters = 2,
    Kilometers = 3,
    Inches = 4,
    Feet = 5,
    Yards = 6,
    Miles = 7,
    Points = 8,
  }

  public enum MdfSizeContext
  {
    MappingUnits = 0,
    DeviceUnits = 1,
  }

  public abstract class MdfCollectionEventBase : IList
  {
    public MdfCollectionEventBase()
    {
      // There are no subscribers at first, and every On helper checks for null, so no event is
      // raised until a handler is attached.
      CollectionChanged = null;
    }

    public event MDFCollectionChangedEventHandler CollectionChanged;

    public abstract object this[int index] { get; set; }
    public abstract int Add( object value );
    public abstract void Insert( int index, object value );
    public abstract void Remove( object value );
    public abstract void RemoveAt( int index );
    public abstract void Clear();
    public abstract bool Contains( object value );
    public abstract int IndexOf( object value );
    public abstract int Count { get; }
    public abstract IEnumerator GetEnumerator();
    public abstract void CopyTo( System.Array array, int index );
    /// <summary>
    /// Because IsReadOnly and IsFixedSize are false, IList callers may add and remove items;
    /// SyncRoot is the instance itself and IsSynchronized is false, so no locking is done here.
    /// </summary>
    public bool IsReadOnly { get { return false; } }
    public bool IsFixedSize { get { return false; } }
    public bool IsSynchronized { get { return false; } }
    public object SyncRoot { get { return this; } }

    // Derived should call this when collection has changed
    protected virtual void OnInsert( int nIndex, object pValue )
    {
      if( CollectionChanged != null )
      {
        // An insert has old index -1 and new index nIndex, so an item added at position 3 gives
        // (-1, 3).
        MdfCollectionChangedEventArgs e = new MdfCollectionChangedEventArgs( this, pValue, MdfCollectionChange.Added, -1, nIndex );
        CollectionChanged( this, e );
      }
    }

    // Derived should call this when collection has changed
    protected virtual void OnRemove( int nIndex, object pValue )
    {
      if( CollectionChanged != null )
      {
        // A removal reverses the slots, so removing position 3 gives (3, -1).
        MdfCollectionChangedEventArgs e = new MdfCollectionChangedEventArgs( this, pValue, MdfCollectionChange.Removed, nIndex, -1 );
        CollectionChanged( this, e );
      }
    }

    // Derived should call this when collection has changed
    protected virtual void OnSet( int nIndex, object pOldValue, object pNewValue )
    { 
      if( CollectionChanged != null )
      {
        // A replacement is raised as two events rather than one, with Removed first; replacing at
        // index 2 gives Removed (2, -1) and then Added (-1, 2), so listeners that only handle add
        // and remove stay in step.
        MdfCollectionChangedEventArgs pRemArgs = new MdfCollectionChangedEventArgs( this, pOldValue, MdfCollectionChange.Removed, nIndex, -1 );
        MdfCollectionChangedEventArgs pAddArgs = new MdfCollectionChangedEventArgs( this, pNewValue, MdfCollectionChange.Added, -1, nIndex );
        CollectionChanged( this, pRemArgs );
        CollectionChanged( this, pAddArgs );
      }
    }

    // Derived should call this when collection has changed
    protected virtual void OnClear()
    {
      if( CollectionChanged != null )
      {
        // Clear carries no value and -1 for both indices, so listeners must treat it as dropping
        // every item.
        MdfCollectionChangedEventArgs e = new MdfCollectionChangedEventArgs( this, null, MdfCollectionChange.Cleared, -1, -1 );
        CollectionChanged( this, e );
      }
    }
  }
}
