/*
 * Static helpers for layer source names. One finds the feature source whose layer source list
 * contains a given name, and the other builds a name not yet in Names.
 */
using System;
using System.Collections;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  #region LayerSourceHelper
  public partial class LayerSourceHelper
  {

    #region Constructor(s)

    protected LayerSourceHelper ()
    {
    }

    #endregion


    public static string FeatureSourceName (string strLayerSourceName)
    {
      if (string.IsNullOrEmpty ( strLayerSourceName ))
        return null;

      // The first matching feature source wins; null means no feature source lists the name.
      foreach (string strFSName in FeatureSourceHelper.Names)
      {
        if (FeatureSourceHelper.LayerSourceNames ( strFSName ).Contains ( strLayerSourceName ))
          return strFSName;
      }
      return null;
    }

    public static string GenerateUniqueName (string strPrefix)
    {
      ArrayList nameArray = Names;
      if (null == nameArray)
        return null;

      return DataConnectUtils.GenerateUniqueName ( nameArray, strPrefix );
    }
  }
  #endregion
}
