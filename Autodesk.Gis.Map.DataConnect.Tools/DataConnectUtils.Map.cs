using System;
using CSAPILib;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  public partial class DataConnectUtils
  {
    /// <summary>
    /// Code of the current map's coordinate system; empty (never null) when the map has none.
    /// </summary>
    public static string GetMapCurrentCoordinateSystem ()
    {
      string strCS = CurrentMap.CoordinateSystem;
      return (null == strCS) ? string.Empty : strCS;
    }

    /// <summary>
    /// The Mentor (MSI) code of the coordinate system a WKT string describes, or null when the
    /// coordinate-system library knows no such system.
    /// </summary>
    public static string FdoWKTStringMapsToMentorCS (string strWkt)
    {
      CsSession session = null;
      string strMentorCS = null;
      try
      {
        session = new CsSessionClass ();
        CsErr error = default ( CsErr );
        session.OpenDictionaries ( CsOpenStatus.cs_OPNSTAT_NORMAL, ref error );
        if (error != CsErr.cs_NOERR)
          return null;

        ICsCoordsysConvert2 csConvert = new CsCoordsysConvert2Class ();
        csConvert.SetSession ( session );
        csConvert.WktToCsCodeName ( "", strWkt, "CSFORMAT_MSI", ref strMentorCS );
      }
      catch (Exception)
      {
        strMentorCS = null;
      }
      finally
      {
        if (null != session)
          session.CloseDictionaries ();
      }
      return strMentorCS;
    }
  }
}
