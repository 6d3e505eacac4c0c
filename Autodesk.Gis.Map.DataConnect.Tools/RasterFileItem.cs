/*
 * Two plain data holders for raster import. SpatialContextInfo carries a spatial context's
 * coordinate system, extent and tolerances. RasterFileItem describes one raster file and may point
 * at a SpatialContextInfo and a coordinate system override. DataConnectUtils.GetMentorCSFromRFI
 * reads a RasterFileItem, preferring a non-empty override and otherwise mapping the context's WKT.
 */
namespace Autodesk.Gis.Map.DataConnect.Tools
{
  #region FdoSpatialContextInfo

  public class SpatialContextInfo
  {
    /// <summary>
    /// The parameterless constructor leaves every field at its type default (null strings, zero
    /// numbers, first enum value), not the empty strings the public constructor sets.
    /// </summary>
    protected SpatialContextInfo ()
    {
    }

    public SpatialContextInfo (string name, string description)
    {
      this.Name = name;
      this.Description = description;
      // Coordinate system strings start empty, not null. GetMentorCSFromRFI treats an empty WKT as
      // a failure and returns null.
      this.CoordinateSystem = string.Empty;
      this.CoordinateSystemWkt = string.Empty;
      this.ExtentType = FdoSpatialContextExtentType.FdoSpatialContextExtentType_Static;
      this.Extent = null;
      this.XYTolerance = 0.0;
      this.ZTolerance = 0.0;
      this.IsActive = false;
    }

    #region Nested Enumeration(s) : FdoCsType

    public enum CoordinateSystemType
    {
      Default = 0,
      Wkt = 1,
      Mentor = 2
    }

    #endregion

    #region Public Field(s)

    public string Name;
    public string Description;
    public string CoordinateSystem;
    public string CoordinateSystemWkt;
    public FdoSpatialContextExtentType ExtentType;
    /// <summary>
    /// Raw bytes, null until set.
    /// </summary>
    public byte[] Extent;
    public double XYTolerance;
    public double ZTolerance;
    public bool IsActive;

    #endregion

  }

  #endregion

  #region RasterFileItem
  public class RasterFileItem
  {

    #region Constructor(s)

    protected RasterFileItem ()
    {
    }

    public RasterFileItem (string name, string extension,
      SpatialContextInfo spatialContextInfo, string verticalUnits)
    {
      this.Name = name;
      this.Extension = extension;
      this.SpatialContextInfo = spatialContextInfo;
      // An empty override means none is set, so GetMentorCSFromRFI falls back to
      // SpatialContextInfo. The override type starts as Mentor.
      this.CoordinateSystemOverride = string.Empty;
      this.CoordinateSystemOverrideType = SpatialContextInfo.CoordinateSystemType.Mentor;
      this.VerticalUnits = verticalUnits;
      // All three public constructors start Order at -1 and both flags at false.
      this.Order = -1;
      this.HasPosition = false;
      this.CombineImages = false;
      this.LayerName = string.Empty;
    }
    
    public RasterFileItem (string name, string extension,
      SpatialContextInfo spatialContextInfo)
    {
      this.Name = name;
      this.Extension = extension;
      this.SpatialContextInfo = spatialContextInfo;
      this.CoordinateSystemOverride = string.Empty;
      this.CoordinateSystemOverrideType = SpatialContextInfo.CoordinateSystemType.Mentor;
      this.VerticalUnits = string.Empty;
      this.Order = -1;
      this.HasPosition = false;
      this.CombineImages = false;
      this.LayerName = string.Empty;
    }

    /// <summary>
    /// Without a spatial context, GetMentorCSFromRFI returns null unless an override is set.
    /// </summary>
    public RasterFileItem (string name, string extension)
    {
      this.Name = name;
      this.Extension = extension;
      this.SpatialContextInfo = null;
      this.CoordinateSystemOverride = string.Empty;
      this.CoordinateSystemOverrideType = SpatialContextInfo.CoordinateSystemType.Mentor;
      this.VerticalUnits = string.Empty;
      this.Order = -1;
      this.HasPosition = false;
      this.CombineImages = false;
      this.LayerName = string.Empty;
    }

    #endregion

    #region Public Field(s)

    public string Name;
    public string Extension;
    public SpatialContextInfo SpatialContextInfo;
    public string CoordinateSystemOverride;
    public SpatialContextInfo.CoordinateSystemType CoordinateSystemOverrideType;
    public string VerticalUnits;
    public int Order;
    public bool HasPosition;
    public bool CombineImages;
    public string LayerName;

    #endregion
  }
  #endregion
}
