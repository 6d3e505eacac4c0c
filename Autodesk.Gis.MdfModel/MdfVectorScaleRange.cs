/*
 * Wraps a native vector scale range. MinScale and MaxScale are read from the native object on each
 * access, while the feature type style collection is built once in the constructor, with this
 * range subscribed to its changes. If building that collection throws, Destroy runs before the
 * exception leaves.
 */
namespace Autodesk.Gis.MdfModel
{
  public partial class MdfVectorScaleRange : MdfObject
  {
    unsafe public MdfVectorScaleRange( global::MdfModel.VectorScaleRange* pScaleRange ) : base( pScaleRange )
    {
      bool bSucceded = false;
      try
      {
        // initialize managed collections
        InitializeManagedCollections( pScaleRange );
        bSucceded = true;
      }
      finally
      {
        if( !bSucceded )
          this.Destroy();
      }
    }

    public unsafe double MinScale { get { return MdfModel.NativeMethods.VectorScaleRange_get_MinScale( GetInternalVectorScaleRange() ); } }
    public unsafe double MaxScale { get { return MdfModel.NativeMethods.VectorScaleRange_get_MaxScale( GetInternalVectorScaleRange() ); } }

    /// <summary>
    /// A public bound for callers; nothing here clamps MinScale or MaxScale to it.
    /// </summary>
    public static double MAX_MAP_SCALE = 1e12;

    public MdfFeatureTypeStyleCollection FeatureTypeStyles { get { return m_collFeatureTypeStyles; } }

    unsafe public global::MdfModel.VectorScaleRange* GetInternalVectorScaleRange()
    {
      return ( global::MdfModel.VectorScaleRange* ) GetInternalObject();
    }

    unsafe private void InitializeManagedCollections( global::MdfModel.VectorScaleRange* pScaleRange )
    {
      // Create MdfFeatureTypeStyles
      m_collFeatureTypeStyles = new MdfFeatureTypeStyleCollection( this, NativeMethods.VectorScaleRange_get_VectorFeatureStyles( pScaleRange ) );
      // Adds and removals made through FeatureTypeStyles reach OnStyleCollectionChanged on this
      // range.
      m_collFeatureTypeStyles.CollectionChanged += new MDFCollectionChangedEventHandler( OnStyleCollectionChanged );
    }

  }
}
