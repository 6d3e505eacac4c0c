
namespace Autodesk.Gis.Map.DataConnect.Tools
{
  public class CoordSysUtils
  {
    protected CoordSysUtils ()
    {
    }

    /// <summary>
    /// Shows the host's coordinate-system dialog and returns the chosen system's code, or null
    /// when the user cancels.
    /// </summary>
    public static string ShowCsCoordSystemDialog ()
    {
      return CoordinateSystemDialog.Show ();
    }
  }
}
