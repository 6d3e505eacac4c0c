using System;
using System.Collections;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  public partial class FeatureSourceHelper
  {
    /// <summary>
    /// Names of the feature sources of the current map, in the map's order; a new list on each read.
    /// </summary>
    public static ArrayList Names
    {
      get
      {
        ArrayList nameArray = new ArrayList ();
        foreach (FeatureSource fs in CurrentMap.FeatureSources)
          nameArray.Add ( fs.Name );
        return nameArray;
      }
    }

    /// <summary>
    /// Names of the layer sources added from the named feature source; empty if the map has no
    /// such feature source.
    /// </summary>
    public static ArrayList LayerSourceNames (string strFeatureSourceName)
    {
      ArrayList nameArray = new ArrayList ();
      FeatureSource fs = CurrentMap.FindFeatureSource ( strFeatureSourceName );
      if (null != fs)
      {
        foreach (LayerSource ls in fs.LayerSources)
          nameArray.Add ( ls.Name );
      }
      return nameArray;
    }

    public static void Disconnect (string strFeatureSourceName)
    {
      CurrentMap.Disconnect ( strFeatureSourceName );
    }
  }
}
