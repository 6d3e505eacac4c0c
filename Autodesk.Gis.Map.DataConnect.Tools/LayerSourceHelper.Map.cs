using System;
using System.Collections;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  public partial class LayerSourceHelper
  {
    /// <summary>
    /// Names of the layer sources of every feature source of the current map.
    /// </summary>
    public static ArrayList Names
    {
      get
      {
        ArrayList nameArray = new ArrayList ();
        foreach (string strFSName in FeatureSourceHelper.Names)
          nameArray.AddRange ( FeatureSourceHelper.LayerSourceNames ( strFSName ) );
        return nameArray;
      }
    }
  }
}
