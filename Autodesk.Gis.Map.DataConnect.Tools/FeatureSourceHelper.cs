/*
 * Static helpers for feature source names. One tests whether a name contains "://", and the other
 * builds a name not yet in Names through DataConnectUtils.GenerateUniqueName.
 */
using System;
using System.Collections;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  #region FeatureSourceHelper
  public partial class FeatureSourceHelper
  {

    #region Constructor(s)

    protected FeatureSourceHelper ()
    {
    }

    #endregion


    public static bool IsURIName (string name)
    {
      if (string.IsNullOrEmpty ( name ))
        return false;

      if (name.Contains ( "://" ))
        return true;

      return false;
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
