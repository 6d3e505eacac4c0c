using System;
using System.Collections;
using System.Windows.Forms;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  #region DataConnectUtils

  public partial class DataConnectUtils
  {

    #region Constructor(s)

    protected DataConnectUtils ()
    {
    }

    #endregion

    public static bool AnyChecked (TreeNodeCollection treeNodes)
    {
      foreach (TreeNode pTreeNode in treeNodes)
      {
        if (pTreeNode.Checked)
          return true;

        // Searches depth first and stops at the first checked node at any level.
        if (pTreeNode.Nodes.Count > 0 && AnyChecked ( pTreeNode.Nodes ))
          return true;
      }
      return false;
    }

    public static void CheckAllChildNodes (TreeNode treeNode, bool nodeChecked)
    {
      foreach (TreeNode pTreeNode in treeNode.Nodes)
      {
        // Setting Checked raises the tree's AfterCheck event for every descendant.
        pTreeNode.Checked = nodeChecked;
        if (pTreeNode.Nodes.Count > 0)
          CheckAllChildNodes ( pTreeNode, nodeChecked );
      }
    }

    /// <summary>
    /// Returns prefix plus "_n", e.g. "Layer" gives "Layer_1", or "Layer_2" if "Layer_1" is taken.
    /// Returns null if the list is null or every try fails.
    /// </summary>
    public static string GenerateUniqueName (IList nameSet, string strPrefix)
    {
      if (null == nameSet)
        return null;

      // Start with the prefix, but take one pass through incrementing a counter.
      // Technically, this has the same basic speed as starting at one, but
      // handles the somewhat probable situation where a user has changed the
      // prefix and wants to start naming at a specific point.
      //
      // Counter variable

      int num = 1;

      // Suffixed name variable
      string strNameSuffix = string.Empty;

      // Stuck in naming loop
      int nTries_StuckInLoop = 0;

      // Find name via increment
      do
      {
        // The prefix becomes part of the format string, so a brace in the prefix makes Format
        // throw.
        strNameSuffix = string.Format ( strPrefix + "_{0:D}", num++ );
        if (!nameSet.Contains ( strNameSuffix ))
          break;

        ++nTries_StuckInLoop;
      }
      while (nTries_StuckInLoop < 10000);


      // Find name via random
      if (nameSet.Contains ( strNameSuffix ))
      {
        DateTime now = DateTime.Now;

        int nTries_RandNext = 0;

        // Seeding with the current millisecond allows only 1000 seeds, so calls in the same
        // millisecond produce the same sequence.
        Random rand = new Random ( now.Millisecond );

        do
        {
          strNameSuffix = string.Format ( strPrefix + "_{0:D}", rand.Next () );
          if (!nameSet.Contains ( strNameSuffix ))
            break;

          ++nTries_RandNext;
        }
        while (nTries_RandNext < 100);
      }


      // Still not unique?
      if (nameSet.Contains ( strNameSuffix ))
      {
        strNameSuffix = null;
      }

      return strNameSuffix;
    }

    /// <summary>
    /// The override wins when it is not empty. Otherwise the context's WKT is mapped to a Mentor
    /// code. Null means no system could be found.
    /// </summary>
    public static string GetMentorCSFromRFI (RasterFileItem rfi)
    {
      string strMentorCS = null;

      if (!string.IsNullOrEmpty ( rfi.CoordinateSystemOverride ))
      {
        strMentorCS = rfi.CoordinateSystemOverride;
      }
      else
      {
        SpatialContextInfo sci = rfi.SpatialContextInfo;
        if (null != sci)
        {
          string strSpatialContextInfoWkt = sci.CoordinateSystemWkt;
          // A context with no WKT or an unmappable WKT gives null. Debug builds assert on this.
          if (string.IsNullOrEmpty ( strSpatialContextInfoWkt ))
          {
            System.Diagnostics.Debug.Assert ( false );
            return null;
          }

          strMentorCS = DataConnectUtils.FdoWKTStringMapsToMentorCS ( strSpatialContextInfoWkt );
          if (string.IsNullOrEmpty ( strMentorCS ))
          {
            System.Diagnostics.Debug.Assert ( false );
            return null;
          }
        }
      }
      return strMentorCS;
    }
  }
  #endregion
}
