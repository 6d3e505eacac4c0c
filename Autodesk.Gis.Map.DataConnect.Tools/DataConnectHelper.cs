/*
 * Converts between an FDO connection's property dictionary and a plain IDictionary. One static
 * method reads each connection property into an MgFdoProperty keyed by property name. The other
 * writes every key/value pair of a dictionary back into the connection. The constructor is
 * protected, so callers use the two methods statically.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Gis.Fdo.Connections;

namespace Autodesk.Gis.Map.DataConnect.Tools
{
  #region DataConnectHelper
  public class DataConnectHelper
  {

    #region Constructor(s)

    protected DataConnectHelper ()
    {
    }

    #endregion

    /// <summary>
    /// Method to build a Dictionary that represents a substitute for a MgFdoConnection.
    /// </summary>
    /// <param name="pConnection">Reference to an Autodesk.Gis.Fdo.Connections.IConnection.</param>
    /// <returns>A System.Collections.IDictionary containing Key/Value Pairs.</returns>
    public static IDictionary GetFdoConnectionProperties (IConnection pConnection)
    {
      // A null connection yields null rather than an empty table, so callers must check for null.
      if (null == pConnection)
        return null;

      // Keys compare case-insensitively under the current culture, so two property names differing
      // only in case would share one entry, the later overwriting the earlier.
      Hashtable hashList = new Hashtable ( StringComparer.CurrentCultureIgnoreCase );
      MgFdoProperty item;

      IConnectionPropertyDictionary pConnPropDictionary = pConnection.ConnectionInfo.ConnectionProperties;

      string strPropName;
      string[] propertyNames = pConnPropDictionary.PropertyNames;
      for (int i = 0; i < propertyNames.Length; i++)
      {
        strPropName = propertyNames[i];
        item = new MgFdoProperty (strPropName);
        item.NameLocalized = pConnPropDictionary.GetLocalizedName ( strPropName );
        item.Required = pConnPropDictionary.IsPropertyRequired ( strPropName );
        item.Protected = pConnPropDictionary.IsPropertyProtected ( strPropName );
        item.Value = pConnPropDictionary.GetProperty ( strPropName );
        item.ValueDefault = pConnPropDictionary.GetPropertyDefault ( strPropName );
        item.ValueEnums = null;

        if (pConnPropDictionary.IsPropertyEnumerable ( strPropName ))
        {
          // Allowed values are listed only while the connection is pending or open. Otherwise
          // ValueEnums stays null, which MgFdoProperty.CurrentValue handles differently from an
          // empty list.
          if (pConnection.ConnectionState == ConnectionState.Pending ||
              pConnection.ConnectionState == ConnectionState.Open)
          {
            ArrayList enumArray = new ArrayList ();
            string[] enums = pConnPropDictionary.EnumeratePropertyValues ( strPropName );
            if (null != enums)
              enumArray.AddRange ( enums );
            // When the provider returns no values, an empty but non-null list is stored, and
            // CurrentValue then yields null.
            item.ValueEnums = enumArray;
          }
        }
        hashList[item.Name] = item;
      }

      return hashList;
    }

    /// <summary>
    /// Method to set properties in an IConnection from a IDictionary.
    /// </summary>
    /// <param name="pConnection">Reference to an Autodesk.Gis.Fdo.Connections.IConnection.</param>
    /// <param name="pDict">A System.Collections.IDictionary containing Key/Value Pairs.</param>
    public static bool SetFdoConnectionProperties (IConnection pConnection, IDictionary pDict)
    {
      // Returns false and sets nothing when either argument is null; otherwise returns true once
      // every pair has been written.
      if (null != pConnection && null != pDict)
      {
        IConnectionPropertyDictionary pConnPropDictionary = pConnection.ConnectionInfo.ConnectionProperties;

        string propName, propVal;
        foreach (string key in pDict.Keys)
        {
          propName = key;
          // Values are turned into strings with ToString, so a null value throws a
          // NullReferenceException.
          propVal = pDict[propName].ToString ();
          pConnPropDictionary.SetProperty ( propName, propVal );
        }
        return true;
      }
      return false;
    }
  }
  #endregion
}
