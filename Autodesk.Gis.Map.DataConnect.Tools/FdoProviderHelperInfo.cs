/*
 * Builds a display summary of an FDO provider. The constructor copies the provider's name, display
 * name, description and version, derives a short name from the provider name, and maps known short
 * names to a fixed display spelling and a provider category. All fields are public and are set
 * here only in the constructor.
 */
using System;
using Autodesk.Gis.Fdo.ClientServices;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  #region FdoProviderHelperInfo
  public class FdoProviderHelperInfo
  {

    #region Constructor(s)

    public FdoProviderHelperInfo (Provider pProvider)
    {
      string strName = pProvider.Name;
      this.Name = strName;

      // The short name is the second dot-separated part of the name; for example, "X.Sdf.3" splits
      // into three parts and yields "Sdf". A name with no dot falls back to the provider's display
      // name.
      string[] nameParts = strName.Split ( new char[] { '.' } );
      if (nameParts.Length > 1)
        this.ShortName = nameParts.GetValue ( 1 ).ToString ();
      else
        this.ShortName = pProvider.DisplayName;

      // DisplayShortName starts as ShortName. If none of the names below match, it stays that way
      // and ProviderType keeps the enum's default value.
      this.DisplayShortName = this.ShortName;

      // Matching ignores case, so "sdf" and "SDF" both reach the Sdf branch and get the spelling
      // "SDF" with the File type. Only the ten short names below are recognised.
      if (0 == string.Compare ( this.DisplayShortName, "ArcSDE", true ))
      {
        this.DisplayShortName = "ArcSDE";
        this.ProviderType = FdoProviderType.Rdbms;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "MySql", true ))
      {
        this.DisplayShortName = "MySQL";
        this.ProviderType = FdoProviderType.Rdbms;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "ODBC", true ))
      {
        this.DisplayShortName = "ODBC";
        this.ProviderType = FdoProviderType.Rdbms;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "Oracle", true ))
      {
        this.DisplayShortName = "Oracle";
        this.ProviderType = FdoProviderType.Rdbms;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "SqlServer", true ))
      {
        this.DisplayShortName = "SQL Server";
        this.ProviderType = FdoProviderType.Rdbms;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "Raster", true ))
      {
        this.DisplayShortName = "Raster";
        this.ProviderType = FdoProviderType.Raster;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "Sdf", true ))
      {
        this.DisplayShortName = "SDF";
        this.ProviderType = FdoProviderType.File;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "Shp", true ))
      {
        this.DisplayShortName = "SHP";
        this.ProviderType = FdoProviderType.File;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "WFS", true ))
      {
        this.DisplayShortName = "WFS";
        this.ProviderType = FdoProviderType.Server;
      }
      else if (0 == string.Compare ( this.DisplayShortName, "WMS", true ))
      {
        this.DisplayShortName = "WMS";
        this.ProviderType = FdoProviderType.Server;
      }

      this.DisplayName = pProvider.DisplayName;
      this.Description = pProvider.Description;
      this.Version = pProvider.Version;
    }

    #endregion

    #region Public Field(s)

    public string Name;
    public string ShortName;
    public string DisplayShortName;
    public string DisplayName;
    public string Description;
    public string Version;
    /// <summary>
    /// Rdbms, Raster, File or Server for the recognised providers.
    /// </summary>
    public FdoProviderType ProviderType;

    #endregion
  }
  #endregion
}
