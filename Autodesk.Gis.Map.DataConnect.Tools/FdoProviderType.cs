namespace Autodesk.Gis.Map.DataConnect.Tools
{
  /// <summary>
  /// Kind of data store a provider reaches, as FdoProviderHelperInfo tells it from the short name.
  /// </summary>
  public enum FdoProviderType
  {
    Rdbms,
    Raster,
    File,
    Server
  }
}
