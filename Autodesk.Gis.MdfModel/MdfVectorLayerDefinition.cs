/*
 * Wraps a native vector layer definition. The constructor puts managed collections around the
 * native scale-range and property-mapping lists and subscribes this layer's handlers to their
 * CollectionChanged events; if either step throws, Destroy runs before the exception leaves.
 * Scalar properties read from the native object on every access and return freshly built managed
 * strings. Clone makes a new layer from ResourceID and FeatureName, copies the scalar fields
 * native to native, and then adds a clone of each property mapping and scale range through the new
 * layer's managed collections, so its change handlers see every addition.
 */
using System.Collections;

namespace Autodesk.Gis.MdfModel
{
  public partial class MdfVectorLayerDefinition : MdfLayerDefinition
  {
    /// <summary>
    /// FeatureNameType casts the native integer straight to this enum, so the values must stay as
    /// numbered.
    /// </summary>
    public enum MdfFeatureNameType
    {
      FeatureClass = 0,
      NamedExtension = 1,
    }

    unsafe public MdfVectorLayerDefinition( global::MdfModel.VectorLayerDefinition* VectorLayer) : base( (global::MdfModel.LayerDefinition*) VectorLayer)
    {
      // Set only after both collections are wired up, so the finally block sees false if anything
      // before it threw.
      bool bSucceded = false;
      try
      {
        //initialize the managed collections
        m_pcollScaleRanges = new MdfVectorScaleRangeCollection(this,NativeMethods.VectorLayerDefinition_get_ScaleRanges(VectorLayer));
        // From here on, adds and removals made through ScaleRanges reach OnCollectionChanged.
        m_pcollScaleRanges.CollectionChanged+=new MDFCollectionChangedEventHandler(OnCollectionChanged);
        m_pspcollPropertyMappings = new MdfNameStringPairCollection(this,NativeMethods.VectorLayerDefinition_get_PropertyMappings(VectorLayer));
        m_pspcollPropertyMappings.CollectionChanged+=new MDFCollectionChangedEventHandler(OnNameStringPairCollectionChanged);
        this.m_bDispose = true;
        bSucceded = true;
      }
      finally
      {
        // On failure Destroy runs and the exception still propagates, because finally does not
        // catch it.
        if( !bSucceded )
          this.Destroy();
      }
    }

    unsafe public override object Clone()
    {
      global::MdfModel.VectorLayerDefinition* pClonedObj;
      global::MdfModel.VectorLayerDefinition* pRefObj;

      // The clone starts from its own newly constructed layer, so it gets a native object separate
      // from this one.
      MdfVectorLayerDefinition clonedLayerDefinition = new MdfVectorLayerDefinition( this.ResourceID, this.FeatureName );
      pClonedObj = clonedLayerDefinition.GetInternalVectorLayerDefinition();
      pRefObj = GetInternalVectorLayerDefinition();

      // Fields are copied pointer to pointer on the native side; ResourceID and ResourceVersion
      // need the cast because their native accessors take the base LayerDefinition type.
      MdfModel.NativeMethods.VectorLayerDefinition_put_ResourceID( (global::MdfModel.LayerDefinition*) pClonedObj, MdfModel.NativeMethods.VectorLayerDefinition_get_ResourceID( (global::MdfModel.LayerDefinition*) pRefObj ) );
      MdfModel.NativeMethods.VectorLayerDefinition_put_ResourceVersion( (global::MdfModel.LayerDefinition*) pClonedObj, MdfModel.NativeMethods.VectorLayerDefinition_get_ResourceVersion( (global::MdfModel.LayerDefinition*) pRefObj ) );
      MdfModel.NativeMethods.VectorLayerDefinition_put_FeatureName( pClonedObj, MdfModel.NativeMethods.VectorLayerDefinition_get_FeatureName( pRefObj ) );
      MdfModel.NativeMethods.VectorLayerDefinition_put_FeatureNameType( pClonedObj, MdfModel.NativeMethods.VectorLayerDefinition_get_FeatureNameType( pRefObj ) );
      MdfModel.NativeMethods.VectorLayerDefinition_put_Geometry( pClonedObj,MdfModel.NativeMethods.VectorLayerDefinition_get_Geometry(pRefObj) );
      MdfModel.NativeMethods.VectorLayerDefinition_put_Url(pClonedObj,MdfModel.NativeMethods.VectorLayerDefinition_get_Url(pRefObj) );
      MdfModel.NativeMethods.VectorLayerDefinition_put_ToolTip(pClonedObj,MdfModel.NativeMethods.VectorLayerDefinition_get_ToolTip(pRefObj) );
      MdfModel.NativeMethods.VectorLayerDefinition_put_Filter(pClonedObj,MdfModel.NativeMethods.VectorLayerDefinition_get_Filter(pRefObj) );
      MdfModel.NativeMethods.VectorLayerDefinition_put_ToolTip(pClonedObj,MdfModel.NativeMethods.VectorLayerDefinition_get_ToolTip(pRefObj) );
      // Items are added through the clone's IList, so its collection events fire, and each mapping
      // is cloned before it is added instead of the original being shared.
      IList propList = clonedLayerDefinition.PropertyMappings;
      for(int j=0;j<m_pspcollPropertyMappings.Count;j++)
      {
        MdfNameStringPair tmpStringPair = ( MdfNameStringPair )(m_pspcollPropertyMappings[j]);
        propList.Add(tmpStringPair.Clone());
      }
      IList scaleList = clonedLayerDefinition.ScaleRanges;
      // Scale ranges are copied in index order, so the clone keeps the same order.
      for(int j=0;j<m_pcollScaleRanges.Count;j++)
      {
        MdfVectorScaleRange tmpScale = ( MdfVectorScaleRange )(m_pcollScaleRanges[j]);
        scaleList.Add(tmpScale.Clone());
      }
      return clonedLayerDefinition;
    }

    public unsafe string FeatureName
    {
      // Every read builds a new managed string from the native C string; nothing is cached.
      get { return new string( MdfModel.NativeMethods.MdfString_c_str( MdfModel.NativeMethods.VectorLayerDefinition_get_FeatureName( GetInternalVectorLayerDefinition() ) ) ); }
    }
    public unsafe MdfFeatureNameType FeatureNameType
    {
      get { return ( MdfFeatureNameType )MdfModel.NativeMethods.VectorLayerDefinition_get_FeatureNameType( GetInternalVectorLayerDefinition() ); }
    }
    public MdfNameStringPairCollection PropertyMappings
    {
      // Returns the collection instance made in the constructor, so edits made through it raise
      // events that this layer handles.
      get { return m_pspcollPropertyMappings; }
    }
    public unsafe string Geometry
    {
      get { return new string( MdfModel.NativeMethods.MdfString_c_str( MdfModel.NativeMethods.VectorLayerDefinition_get_Geometry( GetInternalVectorLayerDefinition() ) ) ); }
    }

    public unsafe string Url
    {
      get { return new string( MdfModel.NativeMethods.MdfString_c_str( MdfModel.NativeMethods.VectorLayerDefinition_get_Url( GetInternalVectorLayerDefinition() ) ) ); }
    }
    public unsafe string ToolTip
    {
      get { return new string( MdfModel.NativeMethods.MdfString_c_str( MdfModel.NativeMethods.VectorLayerDefinition_get_ToolTip( GetInternalVectorLayerDefinition() ) ) ); }
    }
    public unsafe string Filter
    {
      get { return new string( MdfModel.NativeMethods.MdfString_c_str( MdfModel.NativeMethods.VectorLayerDefinition_get_Filter( GetInternalVectorLayerDefinition() ) ) ); }
    }
    public MdfVectorScaleRangeCollection ScaleRanges
    {
      get { return m_pcollScaleRanges; }
    }

    unsafe public global::MdfModel.VectorLayerDefinition* GetInternalVectorLayerDefinition()
    {
      // The cast holds because the constructor passed a VectorLayerDefinition pointer up to the
      // base.
      return ( global::MdfModel.VectorLayerDefinition* ) GetInternalObject();
    }
  }
}
